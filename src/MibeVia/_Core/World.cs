/*
 * Runs the game loop. On start it creates four players, hands them to G, sizes the window and
 * world, and enters the splash screen state. Each update first counts down rumble timers, then
 * routes the tick to the pause screen, the tutorial, or every player followed by the screen for
 * G.cWorldState. The static rumble methods let any code start a timed vibration, and
 * UpdateVirbration later switches it off.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MibeVia._Global;
using MibeVia._Utility;

namespace MibeVia._Core
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class World : XNACS1Lib.XNACS1Base
    {
        /// <summary>
        /// Bounds the player loop in UpdateWorld, so thePlayers must hold at least this many
        /// entries or ElementAt throws.
        /// </summary>
        const int MAX_PLAYERS = 4;
        private List<ThePlayer> thePlayers;

        protected override void InitializeWorld()
        {
            thePlayers = new List<ThePlayer>();
            thePlayers.Add(new ThePlayer(PlayerIndex.One));
            thePlayers.Add(new ThePlayer(PlayerIndex.Two));
            thePlayers.Add(new ThePlayer(PlayerIndex.Three));
            thePlayers.Add(new ThePlayer(PlayerIndex.Four));

            // Hands the player list to G so the screens can reach these players.
            G.ThePlayers = thePlayers;

             SetAppWindowPixelDimension(G.FULL_SCREEN, G.WINDOW_W, G.WINDOW_H, 5);
            World.SetWorldCoordinate(G.WorldStartPoint, G.WorldSize);

            // Zeroed counters make the first UpdateVirbration switch off the motors on every pad.
            P1_Vir = P2_Vir = P3_Vir = P4_Vir = 0;

            G.cWorldState = G.eWorldState.SplashScreen;
            G.sSplashScreen.Load(thePlayers);

        }



        protected override void UpdateWorld()
        {
            // Runs before the state branches, so rumble timers keep counting down while paused or
            // in the tutorial.
            UpdateVirbration();
            if (G.WorldIsPaused)
            {
                G.sPauseScreen.Update();
            }
            else if (G.InTutorial)
            {
                G.sTutorialScreen.Update();
            }
            else if (!G.WorldIsPaused && !World.Paused)
            {
                // Players update only when neither paused nor in the tutorial, and always before
                // the current screen.
                for (int p = 0; p < MAX_PLAYERS; ++p)
                {
                    thePlayers.ElementAt(p).UpdatePlayer();
                }

                switch (G.cWorldState)
                {
                    case G.eWorldState.SplashScreen:
                        G.sSplashScreen.Update();
                        break;
                    case G.eWorldState.MainMenu:
                        G.sMainScreen.Update();
                        break;
                    case G.eWorldState.CreditScreen:
                        G.sCreditScreen.Update();
                        break;
                    case G.eWorldState.MapSelect:
                        G.sMapSelectScreen.Update();
                        break;
                    case G.eWorldState.SelectHero:
                        G.sSelectScreen.Update();
                        break;
                    case G.eWorldState.Game:
                        // Fills G.mCameras[0] before the game screen updates, so that screen can
                        // use the camera.
                        SetCameras();
                        G.sGameScreen.Update();
                        break;
                    case G.eWorldState.GameOver:
                        G.sGameOverScreen.Update();
                        break;
                    default:
                        // Any state not listed here ends the application, and that includes Exit.
                        Exit();
                        break;
                }
            }

            // Also checked after the pause and tutorial branches, so setting Exit there closes the
            // game in the same tick.
            if (G.cWorldState == G.eWorldState.Exit) Exit();
        }

        public void SetCameras()
        {
            G.mCameras[0] = OrthoCamera0;
        }

        #region Virbration
        /// <summary>
        /// Remaining update ticks of rumble for each pad. They are static so SetVirbration works
        /// without a World instance.
        /// </summary>
        private static int P1_Vir, P2_Vir, P3_Vir, P4_Vir;
        public static void SetVirbration(PlayerIndex? index, int time)
        {
            // Both motors at strength 1.
            SetVirbration(index, time, 1, 1);

        }
        public static void SetVirbration(PlayerIndex? index, int time, float L, float R)
        {
            // A null index targets every pad: the null is passed on and all four counters take the
            // same time.
            if (index != null)
                switch (index)
                {
                    case PlayerIndex.One:
                        GamePad.SetVirbration(PlayerIndex.One, L, R);
                        P1_Vir = time;
                        break;
                    case PlayerIndex.Two:
                        GamePad.SetVirbration(PlayerIndex.Two, L, R);
                        P2_Vir = time;
                        break;
                    case PlayerIndex.Three:
                        GamePad.SetVirbration(PlayerIndex.Three, L, R);
                        P3_Vir = time;
                        break;
                    case PlayerIndex.Four:
                        GamePad.SetVirbration(PlayerIndex.Four, L, R);
                        P4_Vir = time;
                        break;
                }
            else
            {
                GamePad.SetVirbration(null, L, R);
                P1_Vir = P2_Vir = P3_Vir = P4_Vir = time;
            }
        }

        /// <summary>
        /// For example, a time of 3 counts down 3→2→1→0, so the motors stop on the fourth update
        /// after it was set. While a counter is zero, the stop call repeats every tick.
        /// </summary>
        private void UpdateVirbration()
        {
            if (P1_Vir > 0) P1_Vir--;
            else GamePad.SetVirbration(PlayerIndex.One, 0, 0);
            if (P2_Vir > 0) P2_Vir--;
            else GamePad.SetVirbration(PlayerIndex.Two, 0, 0);
            if (P3_Vir > 0) P3_Vir--;
            else GamePad.SetVirbration(PlayerIndex.Three, 0, 0);
            if (P4_Vir > 0) P4_Vir--;
            else GamePad.SetVirbration(PlayerIndex.Four, 0, 0);
        }
        #endregion
    }
}
