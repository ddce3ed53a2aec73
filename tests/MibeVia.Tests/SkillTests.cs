/*
 * Checks skill-slot cycling in SkillSet and how one Ball sets a resting Ball moving. Each slot
 * case builds a fresh set so removals do not carry over; the ball test calls update and
 * updateCollision directly.
 */
using MibeVia._Game._Skills;
using Microsoft.Xna.Framework;
using Xunit;

namespace MibeVia.Tests
{
    [Collection("Game")]
    public class SkillTests
    {
        public SkillTests(GameFixture fixture) { }

        private static Skill Named(string name)
        {
            Skill skill = new Skill();
            skill.SetName(name);
            return skill;
        }

        [Fact]
        public void Changing_a_slot_skips_the_other_slots_skill_unless_no_other_is_left()
        {
            Skill a = Named("a"), b = Named("b");
            SkillSet set = new SkillSet(a, b, Named("u"), null);
            // Slots 1 and 2 hold a and b; once c is added, slot 1 has an option other than b.
            set.AddSkill(Named("c"));
            set.ChangeSkill1();
            Assert.Equal("c", set.GetSkillName(0));

            set = new SkillSet(a, b, Named("u"), null);
            // With a removed, b is the only one left, so slot 1 takes it although slot 2 holds it.
            set.RemoveSkill(a);
            set.ChangeSkill1();
            Assert.Equal("b", set.GetSkillName(0));

            set = new SkillSet(a, b, Named("u"), null);
            set.RemoveSkill(b);
            set.ChangeSkill2();
            Assert.Equal("a", set.GetSkillName(1));
        }

        [Fact]
        public void A_moving_ball_wakes_the_resting_ball_it_hits()
        {
            Ball moving = new Ball(new Vector2(100, 100), 1);
            Ball resting = new Ball(new Vector2(101.5f, 100), 1);
            moving.Velocity = new Vector2(1, 0);
            resting.Velocity = Vector2.Zero;
            // At zero velocity one update leaves the ball resting.
            resting.update();
            Assert.False(resting.ShouldTravel);

            moving.updateCollision(resting);
            Assert.True(resting.ShouldTravel);
            resting.update();
            Assert.True(resting.VelocityY < 0);                              // gravity acts on it again
            // Both stop travelling so they do not keep moving in the shared game.
            moving.ShouldTravel = resting.ShouldTravel = false;
        }
    }
}
