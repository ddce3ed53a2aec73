/*
 * Drives the shared game through its global G state to check screen flow, hero cycling, the
 * tutorial gate, a full match, pausing, menus, credits and game over. Each test either moves the
 * world with G.ChangeScreen and the fixture's Tick or TickUntil, or feeds a single key or pad
 * press to one screen's HandleInput, then reads G's current-state fields. All tests work on the
 * same static G state, so most first set the screen and FirstTime flag they rely on. The three
 * helpers at the end choose a main-menu entry once the menu has settled, start a match with chosen
 * players, and take away both of a player's lives.
 */
using System.Collections.Generic;
using System.Linq;
using MibeVia._Game._Arcanian;
using MibeVia._Game._Skills;
using MibeVia._Global;
using MibeVia._Utility;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
using Xunit;

namespace MibeVia.Tests
{
    /// <summary>
    /// xUnit runs classes that share a collection one after another, so these tests never overlap
    /// while they change the static G state.
    /// </summary>
    [Collection("Game")]
    public class GameTests
    {
        private readonly GameFixture fx;
        public GameTests(GameFixture fixture) { fx = fixture; }

        [Fact]
        public void The_splash_screen_plays_into_the_main_menu()
        {
            Assert.Equal(G.eWorldState.MainMenu, fx.AfterSplash);
        }

        [Fact]
        public void The_map_select_screen_shows_its_select_box()
        {
            G.ChangeScreen(G.eWorldState.MapSelect);
            // Three ticks let the screen run; the state must still be MapSelect, so the screen did
            // not move on by itself.
            fx.Tick(3);
            Assert.Equal(G.eWorldState.MapSelect, G.cWorldState);
        }

        [Fact]
        public void Players_cycle_through_the_three_heroes_and_their_skills()
        {
            ThePlayer player = G.ThePlayers[0];
            List<string> names = new List<string>();
            // Four turns over three heroes, so the fourth entry checks that ChangeArcanian(true)
            // wraps back to the first hero.
            for (int i = 0; i < 4; i++)
            {
                // Slot 3 is asked for as well, and each hero reports "Not available" for it.
                names.Add(player.GetArcanianName() + ": " + string.Join(", ", Enumerable.Range(0, 4).Select(player.GetArcanianSkillName)));
                player.ChangeArcanian(true);
            }
            Assert.Equal(new[] {
                "Fire Arcanian: Fireball, Multi Fireball, Mega Fireball, Not available",
                "Wind Arcanian: Wind Blade, Multi Wind Blade, Mega Wind Blade, Not available",
                "Water Arcanian: Water Stream, Double Water Stream, Ultimate Water Stream, Not available",
                "Fire Arcanian: Fireball, Multi Fireball, Mega Fireball, Not available" }, names);
        }

        [Fact]
        public void The_first_match_waits_behind_the_tutorial_until_its_last_page()
        {
            G.ChangeScreen(G.eWorldState.MainMenu);
            // FirstTime set to true is what routes this match into the tutorial.
            G.FirstTime = true;
            StartMatch(1);
            fx.Tick(5);
            Assert.True(G.InTutorial);
            Assert.Empty(G.ListOfArcanians);            // the players wait
            // Sixteen Enter presses page through the tutorial; afterwards it must be closed,
            // FirstTime cleared and the page reset to Page0 for the next run.
            for (int page = 0; page < 16; page++)
                G.sTutorialScreen.HandleInput(GameFixture.KeyPress(Keys.Enter));
            Assert.False(G.InTutorial);
            Assert.False(G.FirstTime);
            Assert.Equal(G.eTutorialState.Page0, G.cTutorialState);
            // The hero appears only on the tick after the tutorial closes.
            fx.Tick();
            Assert.Single(G.ListOfArcanians);
        }

        [Fact]
        public void A_match_spawns_the_heroes_who_fight_until_one_is_left()
        {
            G.ChangeScreen(G.eWorldState.MainMenu);
            // FirstTime false skips the tutorial, so heroes spawn straight away.
            G.FirstTime = false;
            StartMatch(2);
            fx.Tick(2);
            List<Arcanian> heroes = G.ListOfArcanians;
            Assert.Equal(2, heroes.Count);
            // Right after the match starts, each hero is still in its spawn phase with a positive
            // spawn time.
            Assert.All(heroes, h => Assert.True(h.IsDyingOrSpawning() && h.getSpawnTime() > 0));

            fx.Tick(400 + 200);                          // the countdown, then the drop onto a block
            Assert.All(heroes, h => Assert.False(h.IsDyingOrSpawning()));
            // Positions are taken once both have landed; ten more ticks must keep each within half
            // a unit, so a landed hero stays on its block.
            float[] landed = heroes.Select(h => h.CenterY).ToArray();
            fx.Tick(10);
            Assert.All(heroes, h => Assert.InRange(h.CenterY, landed[heroes.IndexOf(h)] - 0.5f, landed[heroes.IndexOf(h)] + 0.5f));
            Assert.All(heroes, h => Assert.True(h.CenterY > 0));

            // Charge with A and let go: a shot flies, and costs its TP.
            Arcanian shooter = heroes[0];
            // A local lives count, needed only because Update takes it by ref.
            int lives = 2;
            // One update with nothing pressed comes first, so the next 30 updates read as A being
            // held down.
            shooter.Update(GameFixture.Pad(), ref lives);
            for (int i = 0; i < 30; i++)
                shooter.Update(GameFixture.Pad(Buttons.A), ref lives);
            Assert.True(shooter.getPower() > 0);
            int tp = shooter.getTP();
            // Releasing A fires: the skill list fills, power drops back to 0 and TP ends at least
            // 29 below its value during the hold.
            shooter.Update(GameFixture.Pad(), ref lives);
            Assert.NotEmpty(G.ListOfSkills);
            Assert.Equal(0, shooter.getPower());
            Assert.True(shooter.getTP() <= tp - 29);
            // Up to 400 ticks for the shot to end; the loop stops as soon as the skill list is
            // empty.
            for (int i = 0; i < 400 && G.ListOfSkills.Count > 0; i++)
                fx.Tick();
            Assert.Empty(G.ListOfSkills);

            // An explosion under the first hero hurts it and breaks the block it stands on.
            Skill blast = new Skill();
            blast.SetBaseDamage(100);
            // The blast is centred 5 units below the hero's bottom edge, so it reaches both the
            // hero and the block it stands on.
            blast.GetExplosionRadius().Center = shooter.Center - new Vector2(0, shooter.Radius + 5);
            float standingY = shooter.CenterY;
            G.ExplodingSkills.Add(blast);
            fx.Tick();
            // With base damage 100 the shield ends at 0 and health 50 below G.ArcanianHealth; the
            // asserts fix that split.
            Assert.Equal(0, shooter.getShield());
            Assert.Equal(G.ArcanianHealth - 50, shooter.getHealth());
            fx.Tick(10);
            // Ten ticks later the hero has either dropped below where it stood, because its block
            // broke, or is respawning.
            Assert.True(shooter.CenterY < standingY || shooter.IsDyingOrSpawning());

            // A skill touching both heroes explodes once, so each takes its damage once.
            Arcanian other = heroes[1];
            // side is one radius long and points from the shooter toward x 0, so the other hero
            // sits four radii away and the skill starts two radii away, between them.
            Vector2 side = new Vector2(shooter.CenterX < 0 ? shooter.Radius : -shooter.Radius, 0);
            other.Center = shooter.Center + 4 * side;
            new Skill().FireSkill(0, 0, shooter.Center + 2 * side);
            float health = shooter.getHealth(), shield = other.getShield();
            fx.Tick();
            // Each hero loses exactly 10 once; the shooter's shield is already 0, so its loss
            // shows in health, while the other hero's shows in shield.
            Assert.Equal(health - 10, shooter.getHealth());
            Assert.Equal(shield - 10, other.getShield());

            // The second hero dies twice; with one player left the match ends.
            ThePlayer second = G.ThePlayers[1];
            // 10000 is far above any health and shield used here, so one call kills.
            second.GetPlayerArcanian().TakeDamage(10000);
            fx.Tick();
            Assert.Equal(1, second.GetLive());
            Assert.True(second.GetPlayerArcanian().IsDyingOrSpawning());
            // The respawn countdown and drop are waited out before the second kill, as in the
            // landing check above.
            fx.Tick(400 + 200);
            second.GetPlayerArcanian().TakeDamage(10000);
            fx.Tick(2);
            Assert.Equal(0, second.GetLive());
            // With one player left the world switches to GameOver on its own.
            Assert.Equal(G.eWorldState.GameOver, G.cWorldState);
        }

        [Fact]
        public void Moving_the_state_down_swaps_the_main_menu_and_hero_select()
        {
            G.ChangeScreen(G.eWorldState.MainMenu);
            // MoveGameStateDown flips between these two states: once to SelectHero, once back.
            G.MoveGameStateDown();
            Assert.Equal(G.eWorldState.SelectHero, G.cWorldState);
            // Shown() gives the on-screen text, so the hero-select title proves that screen is up,
            // not just the state value.
            Assert.Contains("Hero Selection Screen", GameFixture.Shown());
            G.MoveGameStateDown();
            Assert.Equal(G.eWorldState.MainMenu, G.cWorldState);
        }

        [Fact]
        public void A_controller_is_looked_up_by_player_number_one_to_four()
        {
            // The pad is stored at index 0 while IsConnected takes a one-based player number, so
            // player 1 maps to that slot and players 2 and 4 find empty ones.
            InputState input = new InputState();
            input.CurrentGamePadStates[0] = GameFixture.Pad();
            Assert.True(input.IsConnected(1));
            Assert.False(input.IsConnected(2));
            Assert.False(input.IsConnected(4));
        }

        [Fact]
        public void Options_on_the_main_menu_keeps_the_menu_where_it_is()
        {
            ChooseOnMainMenu(G.eMenuSelection.Options);
            Assert.Equal(G.eMenuState.Finish, G.cMainMenuState);
            // Sixty ticks after choosing Options the world is still on the main menu with the menu
            // at Finish, so no screen change was started.
            fx.Tick(60);
            Assert.Equal(G.eWorldState.MainMenu, G.cWorldState);
            Assert.Equal(G.eMenuState.Finish, G.cMainMenuState);
        }

        [Fact]
        public void Credits_step_through_the_members_wrap_at_the_ends_and_cancel_to_the_main_menu()
        {
            ChooseOnMainMenu(G.eMenuSelection.Credit);
            // TickUntil runs until the menu hands over, however long its closing takes.
            fx.TickUntil(() => G.cWorldState != G.eWorldState.MainMenu);
            Assert.Equal(G.eWorldState.CreditScreen, G.cWorldState);
            List<G.eCreditState> members = new List<G.eCreditState> { G.cCreditState };
            // Five Rights visit every member and wrap from the last to the first; one Left then
            // wraps from the first back to the last.
            foreach (Keys key in new[] { Keys.Right, Keys.Right, Keys.Right, Keys.Right, Keys.Right, Keys.Left })
            {
                G.sCreditScreen.HandleInput(GameFixture.KeyPress(key));
                members.Add(G.cCreditState);
            }
            Assert.Equal(new[] { G.eCreditState.Jalmetec, G.eCreditState.Jack, G.eCreditState.Long, G.eCreditState.Syvotor,
                G.eCreditState.Sysavel, G.eCreditState.Jalmetec, G.eCreditState.Sysavel }, members);
            // Back returns to the main menu straight from HandleInput, with no tick in between.
            G.sCreditScreen.HandleInput(GameFixture.KeyPress(Keys.Back));
            Assert.Equal(G.eWorldState.MainMenu, G.cWorldState);
        }

        [Fact]
        public void The_menus_Exit_entry_and_Escape_on_a_screen_end_the_game()
        {
            ChooseOnMainMenu(G.eMenuSelection.Exit);
            // Stepped by hand: a world tick in state Exit would close the tests' game.
            for (int i = 0; i < 100 && G.cWorldState == G.eWorldState.MainMenu; i++)
                G.sMainScreen.Update();
            Assert.Equal(G.eWorldState.Exit, G.cWorldState);

            G.ChangeScreen(G.eWorldState.MapSelect);
            // Escape on another screen sets Exit directly from HandleInput.
            G.sMapSelectScreen.HandleInput(GameFixture.KeyPress(Keys.Escape));
            Assert.Equal(G.eWorldState.Exit, G.cWorldState);
            // Back to MainMenu so no later tick runs the world in Exit.
            G.ChangeScreen(G.eWorldState.MainMenu);
        }

        [Fact]
        public void Start_pauses_a_match_and_the_pause_menu_resumes_it_or_opens_the_main_menu()
        {
            G.ChangeScreen(G.eWorldState.MainMenu);
            G.FirstTime = false;
            StartMatch(1);
            fx.Tick();
            Arcanian hero = Assert.Single(G.ListOfArcanians);
            // Start on the game screen pauses; while paused, five ticks must leave the hero's
            // spawn time unchanged.
            G.sGameScreen.HandleInput(GameFixture.ButtonPress(Buttons.Start));
            Assert.True(G.WorldIsPaused);
            int spawn = hero.getSpawnTime();
            fx.Tick(5);
            Assert.Equal(spawn, hero.getSpawnTime());

            G.sPauseScreen.HandleInput(GameFixture.KeyPress(Keys.Enter));             // Resume
            fx.Tick(5);
            Assert.False(G.WorldIsPaused);
            // After Resume the spawn time grows again, so the world is running.
            Assert.True(hero.getSpawnTime() > spawn);

            G.sGameScreen.HandleInput(GameFixture.ButtonPress(Buttons.Start));
            // Down moves the pause menu's cursor from Resume to Main Menu.
            G.sPauseScreen.HandleInput(GameFixture.KeyPress(Keys.Down));
            G.sPauseScreen.HandleInput(GameFixture.KeyPress(Keys.Enter));             // Main Menu
            // Leaving through the pause menu also clears the paused flag.
            Assert.False(G.WorldIsPaused);
            Assert.Equal(G.eWorldState.MainMenu, G.cWorldState);
        }

        [Fact]
        public void Game_over_counts_up_to_each_score_then_its_choices_open_their_screens()
        {
            // Each game-over choice paired with the screen Enter must open for it.
            var choices = new[] { (G.eGameOverScreenSelect.PlayAgain, G.eWorldState.SelectHero),
                (G.eGameOverScreenSelect.SelectMap, G.eWorldState.MapSelect), (G.eGameOverScreenSelect.BackToMain, G.eWorldState.MainMenu) };
            foreach ((G.eGameOverScreenSelect choice, G.eWorldState screen) in choices)
            {
                G.P1Join = G.P2Join = true;           // hero select clears them
                G.P3Join = G.P4Join = false;
                G.P1Score = 120;
                G.P2Score = 45;
                G.ChangeScreen(G.eWorldState.GameOver);
                // The scores count up, so the loop waits until 120 is shown, then two more ticks
                // before both scores are checked.
                fx.TickUntil(() => GameFixture.Shown().Contains("120"));
                fx.Tick(2);
                Assert.Contains("120", GameFixture.Shown());
                Assert.Contains("45", GameFixture.Shown());
                // The choice is set directly rather than moved to, then Enter opens its screen.
                G.cGameOverScreenSelect = choice;
                G.sGameOverScreen.HandleInput(GameFixture.KeyPress(Keys.Enter));
                Assert.Equal(screen, G.cWorldState);
            }
        }

        [Fact]
        public void Kelvin_mode_after_a_two_player_match_runs_player_one_alone_on_the_fire_map_until_it_has_no_lives()
        {
            foreach (int loser in new[] { 1, 0 })      // won by player one, then by player two
            {
                G.ChangeScreen(G.eWorldState.MainMenu);
                G.FirstTime = false;
                StartMatch(2);
                // Two deaths of the loser's hero end the two-player match.
                LoseBothLives(G.ThePlayers[loser]);
                Assert.Equal(G.eWorldState.GameOver, G.cWorldState);

                // Water is set beforehand, so the Fire assert shows the mode picks the map itself.
                G.cMapSelect = G.eMapSelectState.Water;
                ChooseOnMainMenu(G.eMenuSelection.KelvinMode);
                fx.TickUntil(() => G.cWorldState != G.eWorldState.MainMenu);
                Assert.Equal(G.eWorldState.Game, G.cWorldState);
                Assert.Equal(G.eMapSelectState.Fire, G.cMapSelect);
                G.ToggleTutorial();
                fx.Tick(5);
                Assert.Equal(G.eWorldState.Game, G.cWorldState);
                // Whoever won before, player one's hero is the only Arcanian in this mode.
                Assert.Same(G.ThePlayers[0].GetPlayerArcanian(), Assert.Single(G.ListOfArcanians));
                // Player one losing both lives ends this mode in GameOver as well.
                LoseBothLives(G.ThePlayers[0]);
                Assert.Equal(G.eWorldState.GameOver, G.cWorldState);
            }
        }

        /// <summary>Opens the main menu, waits for its slide-in, and selects the entry.</summary>
        private void ChooseOnMainMenu(G.eMenuSelection entry)
        {
            G.ChangeScreen(G.eWorldState.MainMenu);
            // The entry is set and Enter pressed only once the menu has reached Finish, the
            // settled state where the Options test shows it stays.
            fx.TickUntil(() => G.cMainMenuState == G.eMenuState.Finish);
            G.cMainMenuSelect = entry;
            G.sMainScreen.HandleInput(GameFixture.KeyPress(Keys.Enter));
        }

        /// <summary>Kills the player's hero twice, each time once it has landed.</summary>
        private void LoseBothLives(ThePlayer player)
        {
            for (int life = 0; life < 2; life++)
            {
                // Each kill waits until the hero is neither dying nor spawning, so the second kill
                // hits the respawned hero rather than the one already dying.
                fx.TickUntil(() => !player.GetPlayerArcanian().IsDyingOrSpawning());
                player.GetPlayerArcanian().TakeDamage(10000);
                // Two ticks let the death be counted before the next pass.
                fx.Tick(2);
            }
        }

        /// <summary>Readies the first players on the hero-select screen and starts the match.</summary>
        private void StartMatch(int players)
        {
            // Every match here uses the Fire map.
            G.cMapSelect = G.eMapSelectState.Fire;
            for (int i = 0; i < 4; i++)
            {
                // All four players are reset to idle first, so none left from an earlier test
                // joins; only the first players count are put into loading.
                G.ThePlayers[i].ChangeToIdleState();
                if (i < players)
                    G.ThePlayers[i].ChangeToLoadingState();
            }
            // Finish marks players one and two ready; players three and four always stay at Type,
            // so at most two play.
            G.P1SelectState = players > 0 ? G.eSelectScreenState.Finish : G.eSelectScreenState.Type;
            G.P2SelectState = players > 1 ? G.eSelectScreenState.Finish : G.eSelectScreenState.Type;
            G.P3SelectState = G.P4SelectState = G.eSelectScreenState.Type;
            G.ChangeScreen(G.eWorldState.Game);
        }
    }
}
