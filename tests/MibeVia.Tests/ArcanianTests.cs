/*
 * Drives single heroes directly through Update, with hand-built pad states, to check damage,
 * skills, dying, respawning and walking. Each test makes a fresh hero and a local lives count
 * passed by reference, which Update lowers when the hero dies. Dropped runs a fire hero through
 * its whole spawn so a test starts with it in play. The class shares the one running game of the
 * Game collection, whose fixture is built before any test here runs.
 */
using System.Collections.Generic;
using System.Linq;
using MibeVia._Game._Arcanian;
using MibeVia._Game._Skills;
using MibeVia._Global;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
using Xunit;

namespace MibeVia.Tests
{
    /// <summary>
    /// Joining this collection gives the tests the shared GameFixture, and the GameLast orderer
    /// runs the collection after all others.
    /// </summary>
    [Collection("Game")]
    public class ArcanianTests
    {
        /// <summary>
        /// The fixture parameter is unused; asking for it is what makes xUnit start the game before
        /// these tests.
        /// </summary>
        public ArcanianTests(GameFixture fixture) { }

        /// <summary>
        /// A pad with no buttons pressed and both sticks at rest.
        /// </summary>
        private static GamePadState None { get { return GameFixture.Pad(); } }

        /// <summary>A fire hero that has spawned and dropped, updated directly.</summary>
        private static Arcanian Dropped(ref int lives)
        {
            Arcanian hero = new TheFireArcanian(new Vector2(0, 100), PlayerIndex.One);
            hero.TransitToSpawningState();
            // 400 idle updates cover the spawn; the lives test shows it ends on the 400th update
            // after spawning begins.
            for (int i = 0; i < 400; i++)
                hero.Update(None, ref lives);
            Assert.False(hero.IsDyingOrSpawning());
            return hero;
        }

        [Fact]
        public void Damage_takes_the_shield_first_then_health_down_to_zero()
        {
            Arcanian hero = new TheWindArcanian(Vector2.Zero, PlayerIndex.Two);
            hero.TransitToSpawningState();
            // These asserts hold only when the shield starts at 50: 30 leaves 20, and the next 40
            // takes those 20 plus 20 of health.
            hero.TakeDamage(30);
            Assert.Equal(G.ArcanianShield - 30, hero.getShield());
            Assert.Equal(G.ArcanianHealth, hero.getHealth());
            hero.TakeDamage(40);
            Assert.Equal(0, hero.getShield());
            Assert.Equal(G.ArcanianHealth - 20, hero.getHealth());
            hero.TakeDamage(10000);
            Assert.Equal(0, hero.getHealth());
        }

        [Fact]
        public void A_skill_charges_only_with_enough_TP_and_the_ultimate_only_when_ready()
        {
            int lives = 2;
            Arcanian hero = Dropped(ref lives);
            Assert.Equal(60, hero.getSkill2Status());
            // Two updates with B held try to start a skill; this early there is too little TP, so
            // power stays 0.
            hero.Update(GameFixture.Pad(Buttons.B), ref lives);   // TP 0.5
            hero.Update(GameFixture.Pad(Buttons.B), ref lives);
            Assert.Equal(0, hero.getPower());
            hero.Update(None, ref lives);
            // These idle updates give TP time to build before B is tried again.
            for (int i = 0; i < 120; i++)
                hero.Update(None, ref lives);
            hero.Update(GameFixture.Pad(Buttons.B), ref lives);
            hero.Update(GameFixture.Pad(Buttons.B), ref lives);
            Assert.True(hero.getPower() > 0);
            hero.Update(None, ref lives);

            hero.Update(GameFixture.Pad(Buttons.Y), ref lives);
            hero.Update(GameFixture.Pad(Buttons.Y), ref lives);
            Assert.Equal(0, hero.getPower());
            Assert.True(hero.getUltimateStatus() < hero.getMaxUltimate());

            // Once ready, the ultimate fires the fire hero's Mega Fireball itself.
            hero.Update(None, ref lives);
            // After this many idle updates the ultimate counter has reached its maximum, so the
            // next Y fires it.
            for (int i = 0; i < hero.getMaxUltimate(); i++)
                hero.Update(None, ref lives);
            // A copy of the skills in flight lets Except pick out the single skill the ultimate
            // adds.
            List<Skill> flying = G.ListOfSkills.ToList();
            hero.Update(GameFixture.Pad(Buttons.Y), ref lives);
            hero.Update(GameFixture.Pad(Buttons.Y), ref lives);
            hero.Update(None, ref lives);
            Skill mega = Assert.Single(G.ListOfSkills.Except(flying));
            Assert.Equal("Mega Fireball", mega.getName());
            Assert.Equal(100, mega.ApplyDamage());
            Assert.Equal(50, mega.GetExplosionRadius().Radius);
        }

        [Fact]
        public void A_hero_loses_a_life_when_it_falls_out_or_runs_out_of_health()
        {
            int lives = 2;
            Arcanian hero = Dropped(ref lives);
            hero.TakeDamage(100);
            // Below WorldMin counts as falling out; the 100 damage taken first shows that
            // respawning refills health.
            hero.CenterY = XNACS1Base.World.WorldMin.Y - 10;
            hero.Update(None, ref lives);
            Assert.Equal(1, lives);
            Assert.True(hero.IsDyingOrSpawning());
            Assert.Equal(1, hero.getSpawnTime());
            Assert.Equal(G.ArcanianHealth, hero.getHealth());
            Assert.True(hero.CenterY > XNACS1Base.World.WorldMax.Y);

            // The update that killed the hero was spawn tick 1, so 398 more leave it spawning and
            // the next one ends it.
            for (int i = 0; i < 398; i++)
                hero.Update(None, ref lives);
            Assert.True(hero.IsDyingOrSpawning());
            hero.Update(None, ref lives);
            Assert.False(hero.IsDyingOrSpawning());
            Assert.Equal(0, hero.getSpawnTime());

            // With one life left, this death leaves none and takes the hero off the draw set.
            hero.TakeDamage(10000);
            hero.Update(None, ref lives);
            Assert.Equal(0, lives);
            Assert.True(hero.IsDyingOrSpawning());
            Assert.False(hero.IsInAutoDrawSet());
        }

        [Fact]
        public void A_falling_hero_cannot_walk_until_a_block_stops_it()
        {
            int lives = 2;
            Arcanian hero = Dropped(ref lives);
            GamePadState right = new GamePadState(new GamePadThumbSticks(new Vector2(1, 0), Vector2.Zero),
                new GamePadTriggers(), new GamePadButtons(), new GamePadDPad());
            hero.Update(right, ref lives);
            Assert.Equal(0, hero.VelocityX);
            // Zeroing the vertical speed counts as landing, so the right stick now moves the hero
            // at G.ArcanianSpeed.
            hero.VelocityY = 0;                       // landed
            hero.Update(right, ref lives);
            Assert.Equal(G.ArcanianSpeed, hero.VelocityX);
            hero.EnterFallingState();
            hero.Update(right, ref lives);
            Assert.Equal(0, hero.VelocityX);
        }
    }
}
