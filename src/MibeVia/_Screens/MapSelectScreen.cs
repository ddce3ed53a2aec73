/*
 * Runs the map selection menu. Load places five map spots as fractions of the world size, puts a
 * select box on the spot held in G.cMapSelect, and draws an Open or Closed sign for each spot from
 * the G area flags. On each frame HandleInput moves G.cMapSelect along a fixed set of arrow moves
 * and shifts the box to match. It then switches to hero selection if select is pressed on a map
 * whose flag is set, while cancel returns to the main menu. Update slides and fades a title banner
 * and keeps the box on top of the drawing. The one instance is reused, so Load rebuilds its
 * objects and Unload drops the box so the next Load creates a new one.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using MibeVia._Global;
using XNACS1Lib;
using MibeVia._Utility;
using MibeVia._Screens._Model;

namespace MibeVia._Screens
{
    public class MapSelectScreen : Screen
    {
        #region Constant Variables
        /* Constant Variables
         * ==================
         * 
         * Defining constant variables
         */
        const int SelectBoxW = 120;
        /// <summary>
        /// The select box is 120 by 100, and every SelectBox constructor call in SetSelectBox uses
        /// these sizes.
        /// </summary>
        const int SelectBoxH = 100;
        #endregion
        #region Model Variables
        /* Model Variables
         * ===============
         *
         * instance - The instance for this screen
         */
        private static MapSelectScreen instance;
        /// <summary>
        /// Centres of the five map spots, recomputed in each Load from WorldMax; the select box and
        /// each Open/Closed sign are placed from them.
        /// </summary>
        private Vector2 vFire;
        private Vector2 vWind;
        private Vector2 vWater;
        private Vector2 vEarth;
        private Vector2 vVolcano;
        /// <summary>
        /// Created by the first SetSelectBox after a Load and only moved after that; set to null
        /// again by Unload.
        /// </summary>
        private SelectBox theSelectbox;
        //Display Area Signs
        XNACS1Rectangle mFireArea;
        XNACS1Rectangle mWindArea;
        XNACS1Rectangle mWaterArea;
        XNACS1Rectangle mEarthArea;
        XNACS1Rectangle mVolcanoArea;
        XNACS1Rectangle mControl;
        XNACS1Rectangle mControlBG;

        //Other
        XNACS1Rectangle temp;
        /// <summary>
        /// Banner state: dir is temp's move per frame, Alpha is its fill alpha, and increatment is
        /// added to Alpha each frame, either +3 or -3.
        /// </summary>
        Vector2 dir;
        int Alpha;
        int increatment;
        #endregion
        /////////////////////////////////////////////////////

        #region Initialization Methods
        /* MapSelectScreen
         * ===============
         * 
         * The Instance for the MapSelectScreen. Singleton since there can be only one instance.
         * Only a singleton if the constructor is private!
         */
        private MapSelectScreen() { }

        /// <summary>
        /// Creates the screen on the first call and returns that same object on every later call.
        /// </summary>
        public static MapSelectScreen Instance()
        {
            if (instance == null)
                instance = new MapSelectScreen();
            return instance;
        }
        #endregion
        #region Load-Unload Methods
        /* Load
        * ====
        * 
        * Loads the screen for the program based off of the several player chosen
        * using startscreen.
        */
        public override void Load(List<ThePlayer> inputPlayers)
        {
            // The world stays paused while Load builds its objects and is unpaused at the end of
            // Load.
            XNACS1Base.World.Paused = true;
            base.Load(inputPlayers);
            //maximized full screen
            G.WorldStartPoint = G.DefaultWorldStartPoint;
            XNACS1Base.SetAppWindowPixelDimension(G.FULL_SCREEN, G.WINDOW_W, G.WINDOW_H, 0);
            // The world coordinates must be set before anything below, since every position that
            // follows is scaled from WorldMax.
            XNACS1Base.World.SetWorldCoordinate(G.WorldStartPoint, G.WorldSize);
            XNACS1Base.PlayBackgroundAudio("MapSelect", 0.5f);
            XNACS1Base.World.SetBackgroundTexture("MenuBG");

            // The banner starts near the left edge at 92.5% of the world height and is 100 wide by
            // 25 high; Update then moves it.
            temp = new XNACS1Rectangle(new Vector2(5,
                XNACS1Base.World.WorldMax.Y * 0.925f), 100f, 25f);
            temp.Label = "Map Selection Screen";
            temp.LabelColor = Color.White;
            dir = new Vector2(2f, 0f);
            Alpha = 0;
            increatment = 3;

            // Fire, Volcano and Wind make a top row from left to right, and Earth and Water make a
            // bottom row; the arrow moves in UpdateMapSelect follow this layout.
            vFire = new Vector2(XNACS1Base.World.WorldMax.X * 0.29f,
                XNACS1Base.World.WorldMax.Y * 0.72f);
            vWind = new Vector2(XNACS1Base.World.WorldMax.X * 0.675f,
                XNACS1Base.World.WorldMax.Y * 0.725f);
            vEarth = new Vector2(XNACS1Base.World.WorldMax.X * 0.325f,
                XNACS1Base.World.WorldMax.Y * 0.35f);
            vWater = new Vector2(XNACS1Base.World.WorldMax.X * 0.625f,
                XNACS1Base.World.WorldMax.Y * 0.35f);
            vVolcano = new Vector2(XNACS1Base.World.WorldMax.X * 0.475f,
                XNACS1Base.World.WorldMax.Y * 0.7f);
            // Both calls read the spot vectors above, so they have to come after them.
            SetSelectBox();
            DisplayAreaSign();

            //Map Selection Screen BG
            mControlBG = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.8f,
                XNACS1Base.World.WorldMax.Y * 0.075f), 175f, 22.5f);
            mControl = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.8f,
                XNACS1Base.World.WorldMax.Y * 0.075f), 175f, 22.5f, "MapScreenControl");
            // Only the background gets a half-transparent grey; mControl, created at the same
            // place and size, carries the control texture.
            mControlBG.Color = new Color(125, 125, 125, 125);

            XNACS1Base.World.Paused = false;
        }

        /* Unload
        * ======
        * 
        * This method is used to shut down the screen and remove the select box.
        */
        public override void Unload()
        {
            base.Unload();
            // Taking the box out of the draw set and clearing the field makes SetSelectBox build a
            // fresh box on the next Load.
            theSelectbox.RemoveFromAutoDrawSet();
            theSelectbox = null;
        }
        #endregion
        #region Update Methods
        /* Update
        * ======
        * 
        * This is the main method that is the game loop for the game when it is running.
        * It will constantly refresh itself based off of gameclock.
        */
        public override void Update()
        {
            // Once the screen is unloading, the banner and box are no longer touched.
            if (!mUnload)
            {
                base.Update();
                temp.Color = new Color(0, 0, 0, Alpha);
                // The banner moves 2 units per frame and turns back when its centre passes half
                // its width (50) from either world edge.
                if (temp.CenterX > XNACS1Base.World.WorldMax.X - temp.Width / 2f)
                {
                    dir = new Vector2(-2f, 0f);
                }
                else if (temp.CenterX < XNACS1Base.World.WorldMin.X + temp.Width / 2f)
                {
                    dir = new Vector2(2f, 0f);
                }
                // The check comes before the step. Alpha rises 0, 3, …, 255, 258; at 258 the step
                // becomes -3, so the value falls back, reaches -3, and turns upward again.
                if (Alpha > 255 || Alpha < 0)
                {
                    increatment *= -1;
                }
                temp.Center += dir;
                Alpha += increatment;

                // Raising the box each frame keeps it above the signs and other rectangles in the
                // auto-draw set.
                if (theSelectbox != null)
                    theSelectbox.TopOfAutoDrawSet();
            }
        }
        #endregion
        #region InputUpdate Methods
        /* HandleInput
        * ===========
        * 
        * This method is to handle the input for this screen. 
        */
        public override void HandleInput(InputState input)
        {
            if (!mUnload)
            {
                // The move runs before the select check, so a select pressed in the same frame
                // applies to the newly chosen map.
                UpdateMapSelect();
                CheckMapSelect();
                base.HandleInput(input);

                if (input.IsCancel(null))
                {
                    // Cancel is checked after the moves and the select check, so a select in the
                    // same frame has already requested SelectHero before this request.
                    G.ChangeScreen(G.eWorldState.MainMenu);
                }
            }
        }
        #endregion
        #region Model
        /// <summary>
        /// Creates the box at the spot for G.cMapSelect if there is none yet, and otherwise only
        /// moves the existing box there. A state with no case here leaves the box unchanged.
        /// </summary>
        private void SetSelectBox()
        {
            switch (G.cMapSelect)
            {
                case G.eMapSelectState.Fire:
                    if (theSelectbox == null)
                    {
                        theSelectbox = new SelectBox(vFire, SelectBoxW, SelectBoxH);
                    }
                    else
                    {
                        theSelectbox.Center = vFire;
                    }
                    break;
                case G.eMapSelectState.Wind:
                    if (theSelectbox == null)
                    {
                        theSelectbox = new SelectBox(vWind, SelectBoxW, SelectBoxH);
                    }
                    else
                    {
                        theSelectbox.Center = vWind;
                    }
                    break;
                case G.eMapSelectState.Earth:
                    if (theSelectbox == null)
                    {
                        theSelectbox = new SelectBox(vEarth, SelectBoxW, SelectBoxH);
                    }
                    else
                    {
                        theSelectbox.Center = vEarth;
                    }
                    break;
                case G.eMapSelectState.Water:
                    if (theSelectbox == null)
                    {
                        theSelectbox = new SelectBox(vWater, SelectBoxW, SelectBoxH);
                    }
                    else
                    {
                        theSelectbox.Center = vWater;
                    }
                    break;
                case G.eMapSelectState.Volcano:
                    if (theSelectbox == null)
                    {
                        theSelectbox = new SelectBox(vVolcano, SelectBoxW, SelectBoxH);
                    }
                    else
                    {
                        theSelectbox.Center = vVolcano;
                    }
                    break;
            }
        }

        /// <summary>
        /// The case is picked once from the starting state, and both key tests in it still run. For
        /// example, at Fire with down and right both pressed, the box goes to Earth and then to
        /// Volcano. Volcano has no down move, and neither Earth nor Water can go up to Volcano.
        /// </summary>
        private void UpdateMapSelect()
        {
            switch (G.cMapSelect)
            {
                case G.eMapSelectState.Fire:
                    if (input.IsMenuDown(null))
                    {
                        G.cMapSelect = G.eMapSelectState.Earth;
                        SetSelectBox();
                    }
                    if (input.IsMenuRight(null))
                    {
                        G.cMapSelect = G.eMapSelectState.Volcano;
                        SetSelectBox();
                    }
                    break;
                case G.eMapSelectState.Wind:
                    if (input.IsMenuDown(null))
                    {
                        G.cMapSelect = G.eMapSelectState.Water;
                        SetSelectBox();
                    }
                    if (input.IsMenuLeft(null))
                    {
                        G.cMapSelect = G.eMapSelectState.Volcano;
                        SetSelectBox();
                    }
                    break;
                case G.eMapSelectState.Earth:
                    if (input.IsMenuUp(null))
                    {
                        G.cMapSelect = G.eMapSelectState.Fire;
                        SetSelectBox();
                    }
                    if (input.IsMenuRight(null))
                    {
                        G.cMapSelect = G.eMapSelectState.Water;
                        SetSelectBox();
                    }
                    break;
                case G.eMapSelectState.Water:
                    if (input.IsMenuUp(null))
                    {
                        G.cMapSelect = G.eMapSelectState.Wind;
                        SetSelectBox();
                    }
                    if (input.IsMenuLeft(null))
                    {
                        G.cMapSelect = G.eMapSelectState.Earth;
                        SetSelectBox();
                    }
                    break;
                case G.eMapSelectState.Volcano:
                    if (input.IsMenuRight(null))
                    {
                        G.cMapSelect = G.eMapSelectState.Wind;
                        SetSelectBox();
                    }
                    if (input.IsMenuLeft(null))
                    {
                        G.cMapSelect = G.eMapSelectState.Fire;
                        SetSelectBox();
                    }
                    break;
            }
        }

        /// <summary>
        /// Selecting only works while the chosen map's G flag is true; a closed map ignores select.
        /// The flags are read at the moment of input, while the signs show them as they were at
        /// Load.
        /// </summary>
        private void CheckMapSelect()
        {
            switch (G.cMapSelect)
            {
                case G.eMapSelectState.Fire:
                    if (G.FireArea && input.IsSelect(null))
                    {
                        G.ChangeScreen(G.eWorldState.SelectHero);
                    }
                    break;
                case G.eMapSelectState.Wind:
                    if (G.WindArea && input.IsSelect(null))
                    {
                        G.ChangeScreen(G.eWorldState.SelectHero);
                    }
                    break;
                case G.eMapSelectState.Earth:
                    if (G.EarthArea && input.IsSelect(null))
                    {
                        G.ChangeScreen(G.eWorldState.SelectHero);
                    }
                    break;
                case G.eMapSelectState.Water:
                    if (G.WaterArea && input.IsSelect(null))
                    {
                        G.ChangeScreen(G.eWorldState.SelectHero);
                    }
                    break;
                case G.eMapSelectState.Volcano:
                    if (G.VolcanoArea && input.IsSelect(null))
                    {
                        G.ChangeScreen(G.eWorldState.SelectHero);
                    }
                    break;
            }
        }

        /// <summary>
        /// Each sign is 45 by 15 and sits about 42 units below its spot, with a small x offset per
        /// map. The sign text is set once per Load.
        /// </summary>
        private void DisplayAreaSign()
        {
            mFireArea = new XNACS1Rectangle((vFire + new Vector2(5f, -42f)), 45f, 15f);
            if (G.FireArea)
            {
                // An open map gets a faint green fill (alpha 10) and "Open"; a closed one gets the
                // same faint fill in red and "Closed".
                mFireArea.Color = new Color(0, 200, 0, 10);
                mFireArea.Label = "Open";
            }
            else
            {
                mFireArea.Color = new Color(200, 0, 0, 10);
                mFireArea.Label = "Closed";
            }

            mWindArea = new XNACS1Rectangle((vWind + new Vector2(-7f, -42f)), 45f, 15f);
            if (G.WindArea)
            {
                mWindArea.Color = new Color(0, 200, 0, 10);
                mWindArea.Label = "Open";
            }
            else
            {
                mWindArea.Color = new Color(200, 0, 0, 10);
                mWindArea.Label = "Closed";
            }

            mEarthArea = new XNACS1Rectangle((vEarth + new Vector2(-7f, -42f)), 45f, 15f);
            if (G.EarthArea)
            {
                mEarthArea.Color = new Color(0, 200, 0, 10);
                mEarthArea.Label = "Open";
            }
            else
            {
                mEarthArea.Color = new Color(200, 0, 0, 10);
                mEarthArea.Label = "Closed";
            }

            mWaterArea = new XNACS1Rectangle((vWater + new Vector2(-5f, -42f)), 45f, 15f);
            if (G.WaterArea)
            {
                mWaterArea.Color = new Color(0, 200, 0, 10);
                mWaterArea.Label = "Open";
            }
            else
            {
                mWaterArea.Color = new Color(200, 0, 0, 10);
                mWaterArea.Label = "Closed";
            }

            mVolcanoArea = new XNACS1Rectangle((vVolcano + new Vector2(-4f, -43f)), 45f, 15f);
            if (G.VolcanoArea)
            {
                mVolcanoArea.Color = new Color(0, 200, 0, 10);
                mVolcanoArea.Label = "Open";
            }
            else
            {
                mVolcanoArea.Color = new Color(200, 0, 0, 10);
                mVolcanoArea.Label = "Closed";
            }
        }
        #endregion
    }
}
