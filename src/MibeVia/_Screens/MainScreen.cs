using System.Collections.Generic;
using System.Linq;             //For working with collection in Update Player
using Microsoft.Xna.Framework; //For Vector
using MibeVia._Core;//Because Core is in MibeVia
using MibeVia._Global;
using MibeVia._Utility;
using MibeVia._Screens._Model;
using XNACS1Lib;
namespace MibeVia._Screens
{
    /// <summary>
    /// Main Screen of the game (Splash Screen)
    /// </summary>
    public sealed class MainScreen : Screen
    {
        #region Instance Control

        //Singleton methods
        private static MainScreen instance;
        //Preload
        private MainScreen() { }
        //Static load
        public static MainScreen Instance()
        {
            // Created on first call and reused afterwards, so Load has to reset every field and
            // menu state it depends on each time the menu is shown.
            if (instance == null)
                instance = new MainScreen();
            return instance;
        }
        #endregion

        #region Drawables

        /// <summary>
        /// Offset of half the world height. The title starts this far above its resting place and
        /// every entry starts this far below its own.
        /// </summary>
        private Vector2 Transistion1;

        private Vector2 vTitle;           //Title Center Vector
        private Vector2 vNewGame;         //New Game Vector
        private Vector2 vKelvinMode;
        private Vector2 vOptions;         //Options
        private Vector2 vCredits;         //Credits
        private Vector2 vExit;            //Exit

        //Rectangles
        private XNACS1Rectangle mTitle;
        private XNACS1Rectangle mNewGame;
        private XNACS1Rectangle mKelvinMode;
        private XNACS1Rectangle mOptions;
        private XNACS1Rectangle mCredits;
        private XNACS1Rectangle mExit;
        private XNACS1Rectangle mControl;
        private XNACS1Rectangle mControlBG;
        #endregion


        /// <summary>
        /// Load the variables value used just for Main Screen
        /// </summary>
        public override void Load(List<ThePlayer> inputPlayers)
        {
            // The world stays paused while the rectangles are built and is resumed only at the end
            // of Load.
            XNACS1Base.World.Paused = true;
            base.Load(inputPlayers);

            G.WorldStartPoint = G.DefaultWorldStartPoint;
            XNACS1Base.SetAppWindowPixelDimension(G.FULL_SCREEN, G.WINDOW_W, G.WINDOW_H, 1);
            XNACS1Base.World.SetWorldCoordinate(G.WorldStartPoint, G.WorldSize);
            //Set Background Texture
            XNACS1Base.World.SetBackgroundTexture("MenuBG");
            //Loop the background music - world ice
            XNACS1Base.PlayBackgroundAudio("WorldOfIce", 0.5f);


            //Center Vector of each item
            Transistion1  = new Vector2(0, XNACS1Base.World.WorldMax.Y / 2);//Transistion     
            // Resting centres sit in a column at mid-width, 12% of the height apart. If WorldMax.Y
            // were 100, the centres would be 80 for the title, then 60, 48, 36, 24 and 12 for the
            // entries.
            vTitle        = new Vector2(XNACS1Base.World.WorldMax.X / 2, XNACS1Base.World.WorldMax.Y * 0.80f);//Desire Title Pos
            vNewGame      = new Vector2(XNACS1Base.World.WorldMax.X / 2, XNACS1Base.World.WorldMax.Y * 0.60f);//Desire New Game Pos
            vKelvinMode   = new Vector2(XNACS1Base.World.WorldMax.X / 2, XNACS1Base.World.WorldMax.Y * 0.48f);
            vOptions      = new Vector2(XNACS1Base.World.WorldMax.X / 2, XNACS1Base.World.WorldMax.Y * 0.36f);//Desire Options Pos
            vCredits      = new Vector2(XNACS1Base.World.WorldMax.X / 2, XNACS1Base.World.WorldMax.Y * 0.24f);//Desire Credits Pos
            vExit         = new Vector2(XNACS1Base.World.WorldMax.X / 2, XNACS1Base.World.WorldMax.Y * 0.12f);//Desire Exit Pos

            // Must be TransitionOn before the first Update so the slide-in runs and input stays
            // blocked until it ends.
            G.cMainMenuState = G.eMenuState.TransitionOn;//Start with transition

            //Create Rectangles for each item
            mTitle = new XNACS1Rectangle(vTitle + Transistion1, 180, 90, "Title");
            // Each entry is a one-row sheet of three frames. It starts still on frame 0, and
            // ChangeSelect animates only the selected entry.
            mNewGame = new XNACS1Rectangle(vNewGame - Transistion1, 90, 30);
            mNewGame.UseSpriteSheet = true;
            mNewGame.SetTextureSpriteSheet("NewGame", 3, 1, 0);
            mNewGame.UseSpriteSheetAnimation = false;
            mKelvinMode = new XNACS1Rectangle(vKelvinMode - Transistion1, 90, 30);
            mKelvinMode.UseSpriteSheet = true;
            mKelvinMode.SetTextureSpriteSheet("KelvinMode", 3, 1, 0);
            mKelvinMode.UseSpriteSheetAnimation = false;
            mOptions = new XNACS1Rectangle(vOptions - Transistion1, 90, 30);
            mOptions.UseSpriteSheet = true;
            mOptions.SetTextureSpriteSheet("Options", 3, 1, 0);
            mOptions.UseSpriteSheetAnimation = false;
            mCredits = new XNACS1Rectangle(vCredits - Transistion1, 90, 30);
            mCredits.UseSpriteSheet = true;
            mCredits.SetTextureSpriteSheet("Credits", 3, 1, 0);
            mCredits.UseSpriteSheetAnimation = false;
            mExit = new XNACS1Rectangle(vExit - Transistion1, 90, 30);
            mExit.UseSpriteSheet = true;
            mExit.SetTextureSpriteSheet("Exit", 3, 1, 0);
            mExit.UseSpriteSheetAnimation = false;

            // Control hint over a half-transparent grey backing. Both stay hidden until the
            // slide-in finishes.
            mControlBG = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.8f, XNACS1Base.World.WorldMax.Y * 0.075f), 175, 22.5f); //Stand By Background
            mControl = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.8f, XNACS1Base.World.WorldMax.Y * 0.075f), 175, 22.5f ,"MainMenuControl");  //Stand By
            mControlBG.Color = new Color(125, 125, 125, 125);
            mControl.Visible = false;
            mControlBG.Visible = false;

            //Reset Player Status
            for (int i = 0; i < G.MAX_PLAYERS; i++)
            {
                // ElementAt throws if thePlayers holds fewer than four players.
                thePlayers.ElementAt(i).ChangeToIdleState();
            }

            XNACS1Base.World.Paused = false;
        }

        public override void Unload()
        {
            base.Unload();
        }

        public override void Update()
        {
            if (!mUnload)
            {
                //InputState Update if No Transition
                if (!((G.cMainMenuState == G.eMenuState.TransitionOn) || (G.cMainMenuState == G.eMenuState.TransitionOff)))
                {
                    input.Update();
                    HandleInput(input);
                }

                //Menu Effect
                switch (G.cMainMenuState)
                {
                    case G.eMenuState.TransitionOn:
                        // Steps of 9 need not divide the offset, so items can stop up to 9 units
                        // past their targets. With an offset of 50, New Game goes 10, 19 … 64 and
                        // stops after six updates.
                        if (mNewGame.CenterY < vNewGame.Y)
                        {
                            //Menu moves up
                            mNewGame.CenterY += 9f;
                            mKelvinMode.CenterY += 9f;
                            mOptions.CenterY += 9f;
                            mCredits.CenterY += 9f;
                            mExit.CenterY += 9f;
                        }

                        if (mTitle.CenterY > vTitle.Y)
                        {
                            //move just title down
                            mTitle.CenterY -= 9f;
                        }

                        // Slide-in ends only when both the entries and the title have arrived. The
                        // selection kept in G is then animated again.
                        if ((mNewGame.CenterY >= vNewGame.Y) && (mTitle.CenterY <= vTitle.Y))
                        {
                            //Reset Sprite Sheet State
                            ChangeSelect();
                            //Show Select Item Only
                            G.cMainMenuState = G.eMenuState.Finish;
                            mControl.Visible = true;
                            mControlBG.Visible = true;
                        }
                        break;

                    case G.eMenuState.TransitionOff:
                        mControl.Visible = false;
                        mControlBG.Visible = false;

                        // Both this block and the next one raise the title. While both conditions
                        // hold, it climbs 18 per update.
                        if (mNewGame.CenterY > (vNewGame - Transistion1).Y)
                        {
                            //Title moves up and Menu moves down
                            mTitle.CenterY += 9f;
                            mNewGame.CenterY -= 9f;
                            mKelvinMode.CenterY -= 9f;
                            mOptions.CenterY -= 9f;
                            mCredits.CenterY -= 9f;
                            mExit.CenterY -= 9f;
                        }

                        if (mTitle.CenterY < (vTitle + Transistion1).Y)
                        {
                            //move just title up
                            mTitle.CenterY += 9f;
                        }

                        // Ends only when the entries and the title are back at their start
                        // positions. Only then does the chosen screen open.
                        if ((mNewGame.CenterY <= (vNewGame - Transistion1).Y) && (mTitle.CenterY >= (vTitle + Transistion1).Y))
                        {
                            //Transition Ends
                            G.cMainMenuState = G.eMenuState.Finish;
                            switch (G.cMainMenuSelect)
                            {
                                // Options never reaches this switch, because selecting it does not
                                // start TransitionOff.
                                case G.eMenuSelection.NewGame:
                                    // FirstTime must be set before the screen change so the next
                                    // screen sees it.
                                    G.FirstTime = true;
                                    G.ChangeScreen(G.eWorldState.MapSelect);
                                    break;
                                case G.eMenuSelection.Credit:
                                    G.ChangeScreen(G.eWorldState.CreditScreen);
                                    break;
                                // Skips map and hero selection: forces the Fire map, clears the select
                                // states that hero select would, and puts only the first player into
                                // loading before starting the game.
                                case G.eMenuSelection.KelvinMode:
                                    G.FirstTime = true;
                                    G.cMapSelect = G.eMapSelectState.Fire;
                                    G.P1SelectState = G.P2SelectState = G.P3SelectState = G.P4SelectState = G.eSelectScreenState.Type;
                                    thePlayers[0].ChangeToLoadingState(); // Just a Fire
                                    G.ChangeScreen(G.eWorldState.Game);
                                    break;
                                case G.eMenuSelection.Exit:
                                    G.ChangeScreen(G.eWorldState.Exit);
                                    break;
                                default: break;
                            }
                        }

                        break;
                    case G.eMenuState.Finish:
                        //if it finish it stay put
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Input Handle of the MainScreen
        /// </summary>
        /// <param name="input"></param>
        public override void HandleInput(InputState input)
        {
            PlayerIndex player;
            if (!mUnload)
            {
                // PreSelect must run before the selection changes, because it resets whichever
                // entry is currently selected. In the other order the old entry would keep
                // animating.
                if (input.IsMenuUp(null))
                {
                    //Reset the current menu to default state
                    PreSelect();
                    //Change select to the menu left/up
                    G.cMainMenuSelect--;
                    //Boundry Check
                    MenuBoundryCheck();
                    //Animation
                    ChangeSelect();
                }

                if (input.IsMenuDown(null))
                {
                    //Reset the current menu to default state
                    PreSelect();
                    //Change select to the menu right/down
                    G.cMainMenuSelect++;
                    //Boundry Check
                    MenuBoundryCheck();
                    //Animation
                    ChangeSelect();
                }

                // B only moves the highlight to Exit. A select press is still needed to leave.
                if (input.IsB(null))
                {
                    //Reset the current menu to default state
                    PreSelect();
                    //Default select to the last menu
                    G.cMainMenuSelect = G.eMenuSelection.Exit;
                    //Animation
                    ChangeSelect();
                }

                //Selection
                if (input.IsMenuSelect(null, out player))
                {
                    // Every entry except Options slides the menu out. Options plays an error cue
                    // and vibrates the pad of the player who pressed select.
                    if (G.cMainMenuSelect != G.eMenuSelection.Options)
                    {
                        PreSelect();

                        //Transition out
                        G.cMainMenuState = G.eMenuState.TransitionOff;

                        //Play Sound
                        XNACS1Base.PlayACue("Windows Logon Sound");
                    }

                    else
                    {
                        //Play Error Sound
                        XNACS1Base.PlayACue("Windows Error");

                        World.SetVirbration(player, 20);

                    }
                }

                // Called after the menu handling, on every update that reaches this method.
                base.HandleInput(input);
            }
        }

        /// <summary>
        /// Animate the SpriteSheet when select
        /// </summary>
        private void ChangeSelect()
        {
            // The same G.cMainMenuSelect persists between visits, so the previously chosen entry
            // is highlighted again.
            switch (G.cMainMenuSelect)
            {
                case G.eMenuSelection.NewGame:          //New Game
                    mNewGame.SetTextureSpriteAnimationFrames(1, 0, 2, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mNewGame.UseSpriteSheetAnimation = true;
                    break;
                case G.eMenuSelection.KelvinMode:
                    mKelvinMode.SetTextureSpriteAnimationFrames(1, 0, 2, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mKelvinMode.UseSpriteSheetAnimation = true;
                    break;
                case G.eMenuSelection.Options:          //Option
                    mOptions.SetTextureSpriteAnimationFrames(1, 0, 2, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mOptions.UseSpriteSheetAnimation = true;
                    break;
                case G.eMenuSelection.Credit:           //Credits
                    mCredits.SetTextureSpriteAnimationFrames(1, 0, 2, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mCredits.UseSpriteSheetAnimation = true;
                    break;
                case G.eMenuSelection.Exit:             //Exit
                    mExit.SetTextureSpriteAnimationFrames(1, 0, 2, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mExit.UseSpriteSheetAnimation = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Animate the SpriteSheet when UnSelect
        /// </summary>
        private void PreSelect()
        {
            // Returns the selected entry to its still first frame and stops its animation.
            switch (G.cMainMenuSelect)
            {
                case G.eMenuSelection.NewGame:          //New Game
                    mNewGame.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mNewGame.UseSpriteSheetAnimation = false;
                    break;
                case G.eMenuSelection.KelvinMode:
                    mKelvinMode.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mKelvinMode.UseSpriteSheetAnimation = false;
                    break;
                case G.eMenuSelection.Options:          //Option
                    mOptions.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mOptions.UseSpriteSheetAnimation = false;
                    break;
                case G.eMenuSelection.Credit:           //Credits
                    mCredits.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mCredits.UseSpriteSheetAnimation = false;
                    break;
                case G.eMenuSelection.Exit:             //Exit
                    mExit.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mExit.UseSpriteSheetAnimation = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Menu Boundry Check - if out of bound if push left or up it ill go to the bottom
        /// </summary>
        private void MenuBoundryCheck()
        {
            //Boundry Check
            if ((int)G.cMainMenuSelect <= G.GetEnumValues(typeof(G.eMenuSelection)).Length - 1)
            {
                //If it inside bound
            }
            else
            {
                //If its out of bound
                G.cMainMenuSelect = G.eMenuSelection.NewGame;
            }

            //Boundry Check
            if (G.cMainMenuSelect >= 0)
            {
                //If it inside bound
            }
            else
            {
                //If its out of bound
                G.cMainMenuSelect = (G.eMenuSelection)(G.GetEnumValues(typeof(G.eMenuSelection)).Length - 1);
            }
        }
    }


}
