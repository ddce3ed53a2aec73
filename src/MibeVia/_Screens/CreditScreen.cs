/*
 * Shows a credits page where left and right input step through five entries, each with an arrow
 * marker and a description texture. Meanwhile a "Credit Screen" label slides from side to side and
 * its rectangle's alpha cycles up and down. Load builds every rectangle, resets the shared
 * G.cCreditState to the first entry and calls CurrentSelect before unpausing the world.
 * HandleInput moves the state, wraps it with MenuBoundryCheck and calls CurrentSelect again.
 * Cancel returns to the main menu through G.ChangeScreen, after which mUnload stops Update and
 * HandleInput.
 */
using System;
using System.Collections.Generic;
using XNACS1Lib;
using MibeVia._Global;
using MibeVia._Screens._Model;
using MibeVia._Utility;
using Microsoft.Xna.Framework;

namespace MibeVia._Screens
{
    /// <summary>
    /// A singleton: the constructor is private, and G keeps the single instance that Instance
    /// returns.
    /// </summary>
    public class CreditScreen : Screen
    {
        #region Variables

        /// <summary>
        /// Arrow1 to Arrow5 mark the five entries from left to right. CurrentSelect shows one of
        /// them and hides the rest.
        /// </summary>
        private XNACS1Rectangle mControl, mControlBG, Arrow1, Arrow2, Arrow3, Arrow4, Arrow5, Description;
        /// <summary>
        /// temp is the moving label, and dir is the amount it moves on each update.
        /// </summary>
        private XNACS1Rectangle temp;
        private Vector2 dir;
        /// <summary>
        /// Alpha is the label rectangle's alpha, and increatment is its change per update, either
        /// +3 or -3.
        /// </summary>
        private int Alpha, increatment;

        #endregion

        #region Lifecycle

        private CreditScreen()
        {
        }

        private static CreditScreen instance;
        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards.
        /// </summary>
        public static CreditScreen Instance()
        {
            if (instance == null)
                instance = new CreditScreen();
            return instance;
        }

        #endregion Destructor

        #region Object Method
        /// <summary>
        /// The world stays paused while everything is built and is unpaused as the last step.
        /// base.Load must run before any Update, since it creates the input state and clears
        /// mUnload.
        /// </summary>
        public override void Load(List<ThePlayer> inputPlayers)
        {
            //Default pause Game engine
            XNACS1Base.World.Paused = true;
            base.Load(inputPlayers);

            //Default world start point
            G.WorldStartPoint = G.DefaultWorldStartPoint;
            //Default Resolution Setting
            XNACS1Base.SetAppWindowPixelDimension(G.FULL_SCREEN, G.WINDOW_W, G.WINDOW_H, 1);
            XNACS1Base.World.SetWorldCoordinate(G.WorldStartPoint, G.WorldSize);
            XNACS1Base.World.SetBackgroundTexture("gameoverbgdark");
            //Play Music
            XNACS1Base.PlayBackgroundAudio("CreditScreen", 0.6f);

            // The screen always reopens on the first entry, whatever was selected last time.
            G.cCreditState = G.eCreditState.Jalmetec;

            // Starts at x = 5. With a width of 100 and a world starting at 0, that is inside the
            // 50-unit left margin, so the first Update sets dir to +2 and the label moves right.
            temp = new XNACS1Rectangle(new Vector2(5, XNACS1Base.World.WorldMax.Y * 0.925f), 100, 25);
            temp.Label = "Credit Screen";
            temp.LabelColor = Color.White;

            dir = new Vector2(2f, 0f);
            Alpha = 0;
            increatment = 3;

            Arrow1 = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.08f, XNACS1Base.World.WorldMax.Y * 0.45f), 60f, 60f, "arrow_blue");
            Arrow2 = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.30f, XNACS1Base.World.WorldMax.Y * 0.45f), 60f, 60f, "arrow_blue");
            Arrow3 = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.55f, XNACS1Base.World.WorldMax.Y * 0.45f), 60f, 60f, "arrow_blue");
            Arrow4 = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.68f, XNACS1Base.World.WorldMax.Y * 0.45f), 60f, 60f, "arrow_blue");
            Arrow5 = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.92f, XNACS1Base.World.WorldMax.Y * 0.45f), 60f, 60f, "arrow_blue");
            Description = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.30f, XNACS1Base.World.WorldMax.Y * 0.70f), 125f, 125f);

            // Must come after the arrows and Description are created, since CurrentSelect writes
            // to them.
            CurrentSelect();

            mControlBG = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.8f, XNACS1Base.World.WorldMax.Y * 0.075f), 175, 22.5f);
            mControl = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.8f, XNACS1Base.World.WorldMax.Y * 0.075f), 175, 22.5f, "CreditScreenControl");

            // Gives the backing rectangle a half-transparent grey; it shares its position and size
            // with the control hint drawn above it.
            mControlBG.Color = new Color(125, 125, 125, 125);

            XNACS1Base.World.Paused = false;
        }

        /// <summary>
        /// Relies on Screen.Unload, which pauses the world, stops the music, clears the background
        /// and draw set, and sets mUnload.
        /// </summary>
        public override void Unload()
        {
            base.Unload();
        }

        public override void Update()
        {
            if (!mUnload)
            {
                base.Update();
                temp.Color = new Color(0, 0, 0, Alpha);
                // With a width of 100, the center turns back 50 units from either edge of the
                // world and moves 2 units per update.
                if (temp.CenterX > XNACS1Base.World.WorldMax.X - temp.Width / 2) { dir = new Vector2(-2f, 0f); }
                else if (temp.CenterX < XNACS1Base.World.WorldMin.X + temp.Width / 2) { dir = new Vector2(2f, 0f); }

                // The check runs before the step, so Alpha overshoots by one step. It rises 0, 3,
                // …, 255, 258, then flips and falls to 0, -3, then flips again, staying between -3
                // and 258.
                if ((Alpha > 255) || (Alpha < 0)) { increatment *= -1; }
                temp.Center += dir;
                Alpha += increatment;
            }
        }

        #region Friend Methods

        public override void HandleInput(InputState input)
        {
            if (!mUnload)
            {
                //Change to Exiting State
                base.HandleInput(input); //NOTE: Base input handler on escape will go to exiting


                // Change to Main Menu State
                if (input.IsCancel(null))
                {
                    // The screen unloads inside this call, and the left and right checks below
                    // still run afterwards with the same input.
                    G.ChangeScreen(G.eWorldState.MainMenu);
                }
                if (input.IsMenuLeft(null))
                {
                    // Enum arithmetic can leave a value outside the named members, such as -1 or
                    // 5. MenuBoundryCheck must pull it back before CurrentSelect runs, because its
                    // switch matches no case for such a value and the old arrow would stay shown.
                    G.cCreditState = G.cCreditState - 1;
                    MenuBoundryCheck();
                    CurrentSelect();
                }
                if (input.IsMenuRight(null))
                {
                    G.cCreditState = G.cCreditState + 1;
                    MenuBoundryCheck();
                    CurrentSelect();
                }
            }
        }

        /// <summary>
        /// Shows only the arrow for the current entry and loads that entry's description texture; a
        /// value matching no case changes nothing.
        /// </summary>
        private void CurrentSelect()
        {
            switch (G.cCreditState)
            {
                case G.eCreditState.Jalmetec:
                    Arrow1.Visible = true;
                    Arrow2.Visible = false;
                    Arrow3.Visible = false;
                    Arrow4.Visible = false;
                    Arrow5.Visible = false;
                    Description.Texture = "CreditMember1";
                    break;

                case G.eCreditState.Jack:
                    Arrow1.Visible = false;
                    Arrow2.Visible = true;
                    Arrow3.Visible = false;
                    Arrow4.Visible = false;
                    Arrow5.Visible = false;
                    Description.Texture = "CreditMember2";
                    break;

                case G.eCreditState.Long:
                    Arrow1.Visible = false;
                    Arrow2.Visible = false;
                    Arrow3.Visible = true;
                    Arrow4.Visible = false;
                    Arrow5.Visible = false;
                    Description.Texture = "CreditMember3";
                    break;

                case G.eCreditState.Syvotor:
                    Arrow1.Visible = false;
                    Arrow2.Visible = false;
                    Arrow3.Visible = false;
                    Arrow4.Visible = true;
                    Arrow5.Visible = false;
                    Description.Texture = "CreditMember4";
                    break;

                case G.eCreditState.Sysavel:
                    Arrow1.Visible = false;
                    Arrow2.Visible = false;
                    Arrow3.Visible = false;
                    Arrow4.Visible = false;
                    Arrow5.Visible = true;
                    Description.Texture = "CreditMember5";
                    break;
            }
        }

        /// <summary>
        /// Wraps around: one past Sysavel goes back to Jalmetec, and -1 goes to the last member.
        /// This depends on the enum values being contiguous and starting at 0.
        /// </summary>
        private void MenuBoundryCheck()
        {
            // Check for upper boundry
            if ((int)G.cCreditState > G.GetEnumValues(typeof(G.eCreditState)).Length - 1)
            {
                G.cCreditState = G.eCreditState.Jalmetec;
            }
            // Check for lower boundry
            else if ((int)G.cCreditState < 0)
            {
                // Length - 1 = 4 cast back to the enum gives the last entry.
                G.cCreditState = (G.eCreditState)(G.GetEnumValues(typeof(G.eCreditState)).Length - 1);
            }
        }
        #endregion
        #endregion Object Method
    }
}
