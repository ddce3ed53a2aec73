/*
 * Shows a pause menu over the running world. Activate sets the pause flags, then builds a dark
 * mask, a title and two sprite-sheet buttons placed relative to G.WorldStartPoint, and highlights
 * the current choice. Unactivate removes and nulls those shapes and clears the pause flags.
 * HandleInput moves the shared G.cPauseSelect index up or down with wraparound, and on select
 * calls G.TogglePause and, for the main-menu choice, G.ChangeScreen. Instance creates the one
 * screen lazily, so its fields outlive each pause, and Activate has to run before HandleInput
 * because the buttons are null until then.
 */
using MibeVia._Global;
using MibeVia._Screens._Model;
using MibeVia._Utility;

namespace MibeVia._Screens {
    /// <summary>
    /// A screen that will be used as the pause screen
    /// </summary>
    public sealed class PauseScreen : Screen {
        /// <summary>
        /// Created on the first Instance call and never reset in this class, so every pause reuses
        /// the same object.
        /// </summary>
        private static PauseScreen instance;

        private XNACS1Lib.XNACS1Rectangle mMask;
        private XNACS1Lib.XNACS1Rectangle mTitle;
        private XNACS1Lib.XNACS1Rectangle mResume;
        private XNACS1Lib.XNACS1Rectangle mBackToMain;
        /// <summary>
        /// Offsets inside the world, measured from its lower-left corner; they are added to
        /// G.WorldStartPoint when the rectangles are built.
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 vPauseTitle;
        private Microsoft.Xna.Framework.Vector2 vResume;
        private Microsoft.Xna.Framework.Vector2 vBackToMain;

        private PauseScreen() {
            // Default constructor 
            this.input = new InputState();
        }//constructor

        /// <summary>
        /// Get the singular instance of the pause screen
        /// </summary>
        /// <returns></returns>
        public static PauseScreen Instance() {
            if (instance == null)
                instance = new PauseScreen();
            return instance;
        }//Instance

        /// <summary>
        /// Activate the pause screen
        /// </summary>
        public void Activate() {
            // Both the library's world pause and the game's own flag are set here, and Unactivate
            // clears both in the reverse order.
            XNACS1Lib.XNACS1Base.World.Paused = true;
            G.WorldIsPaused = true;

            // Each pause opens with Resume selected, whatever was chosen last time.
            G.cPauseSelect = G.ePauseSelect.Resume;

            //Initiate the vectors. Set up the pause menu title
            this.vPauseTitle = new Microsoft.Xna.Framework.Vector2(XNACS1Lib.XNACS1Base.World.WorldDimension.X / 2, (XNACS1Lib.XNACS1Base.World.WorldDimension.Y * 0.80f));
            // The positions are fractions of the world size. For a 200 by 100 world the title
            // offset is (100, 80), Resume is at (100, 60) and the main-menu button at (100, 48),
            // so the buttons stack below the title.
            this.vResume = new Microsoft.Xna.Framework.Vector2(XNACS1Lib.XNACS1Base.World.WorldDimension.X / 2, (XNACS1Lib.XNACS1Base.World.WorldDimension.Y * 0.60f));
            this.vBackToMain = new Microsoft.Xna.Framework.Vector2(XNACS1Lib.XNACS1Base.World.WorldDimension.X / 2, (XNACS1Lib.XNACS1Base.World.WorldDimension.Y * 0.48f));
            // Centering at the start point plus half the dimension makes the mask cover the whole
            // visible world; alpha 125 of 255 dims it by about half.
            this.mMask = new XNACS1Lib.XNACS1Rectangle((G.WorldStartPoint + (XNACS1Lib.XNACS1Base.World.WorldDimension / 2)), XNACS1Lib.XNACS1Base.World.WorldDimension.X, XNACS1Lib.XNACS1Base.World.WorldDimension.Y);
            this.mMask.Color = new Microsoft.Xna.Framework.Color(0, 0, 0, 125);

            //Draw Title
            this.mTitle = new XNACS1Lib.XNACS1Rectangle(G.WorldStartPoint + this.vPauseTitle, 100, 50);
            this.mTitle.Color = Microsoft.Xna.Framework.Color.White;
            this.mTitle.Label = "Pause Menu";
            this.mResume = new XNACS1Lib.XNACS1Rectangle(G.WorldStartPoint + this.vResume, 90, 30);
            this.mResume.UseSpriteSheet = true;
            // The sheet has three columns and one row, and frame 0 is the idle look; animation
            // stays off until ChangeSelect turns it on.
            this.mResume.SetTextureSpriteSheet("Resume", 3, 1, 0);
            this.mResume.UseSpriteSheetAnimation = false;
            this.mBackToMain = new XNACS1Lib.XNACS1Rectangle(G.WorldStartPoint + this.vBackToMain, 90, 30);
            this.mBackToMain.UseSpriteSheet = true;
            this.mBackToMain.SetTextureSpriteSheet("MainMenu", 3, 1, 0);
            this.mBackToMain.UseSpriteSheetAnimation = false;
            // Animates Resume, since the selection was just reset to it.
            this.ChangeSelect();
        }

        /// <summary>
        /// Unactivate the pause screen
        /// </summary>
        public void Unactivate() {
            // Nulling each shape after removing it from drawing lets Update's null check skip
            // animation while the menu is closed.
            this.mTitle.RemoveFromAutoDrawSet();
            this.mTitle = null;
            this.mMask.RemoveFromAutoDrawSet();
            this.mMask = null;
            this.mResume.RemoveFromAutoDrawSet();
            this.mResume = null;
            this.mBackToMain.RemoveFromAutoDrawSet();
            this.mBackToMain = null;
            G.WorldIsPaused = false;
            XNACS1Lib.XNACS1Base.World.Paused = false;
        }//Unactivate

        /// <summary>
        /// Unload the pause screen content
        /// </summary>
        public override void Unload() {
        }//Unload

        /// <summary>
        /// Direct screen update
        /// </summary>
        public override void Update() {
            base.Update();

            // Only mResume is checked, because Activate and Unactivate always create and clear
            // both buttons together.
            if (this.mResume != null) {
                this.mResume.UpdateAnimation();
                this.mBackToMain.UpdateAnimation();
            }
        }//Update

        /// <summary>
        /// Handles what should be done based on the player's input
        /// </summary>
        /// <param name="input"></param>
        public override void HandleInput(InputState input) {
            if (input.IsSelect(null)) {
                // TogglePause runs for every choice; BackToMain then also changes the screen.
                G.TogglePause();
                switch (G.cPauseSelect) {
                    case G.ePauseSelect.Resume:
                        break;
                    case G.ePauseSelect.BackToMain:
                        G.ChangeScreen(G.eWorldState.MainMenu);
                        break;
                    default:
                        break;
                }
            }
            // PreSelect runs before the index changes so it resets the old button; ChangeSelect
            // runs after the boundary check so it animates the new one.
            if (input.IsMenuUp(null)) {
                PreSelect();
                G.cPauseSelect--;
                this.MenuBoundryCheck();
                this.ChangeSelect();
            }
            if (input.IsMenuDown(null)) {
                PreSelect();
                G.cPauseSelect++;
                this.MenuBoundryCheck();
                this.ChangeSelect();
            }
        }//HandleInput
        private void ChangeSelect() {
            switch (G.cPauseSelect) {
                case G.ePauseSelect.Resume:
                    // Animates between columns 1 and 2 of the single row, with the 10 passed as
                    // the frame timing.
                    this.mResume.SetTextureSpriteAnimationFrames(1, 0, 2, 0, 10, XNACS1Lib.SpriteSheetAnimationMode.AnimateForward);
                    this.mResume.UseSpriteSheetAnimation = true;
                    break;
                case G.ePauseSelect.BackToMain:
                    this.mBackToMain.SetTextureSpriteAnimationFrames(1, 0, 2, 0, 10, XNACS1Lib.SpriteSheetAnimationMode.AnimateForward);
                    this.mBackToMain.UseSpriteSheetAnimation = true;
                    break;
                default:
                    break;
            }
        }
        private void PreSelect() {
            switch (G.cPauseSelect) {
                case G.ePauseSelect.Resume:
                    // Returns the button to its idle frame 0 with animation off.
                    this.mResume.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, XNACS1Lib.SpriteSheetAnimationMode.AnimateForward);
                    this.mResume.UseSpriteSheetAnimation = false;
                    break;
                case G.ePauseSelect.BackToMain:
                    this.mBackToMain.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, XNACS1Lib.SpriteSheetAnimationMode.AnimateForward);
                    this.mBackToMain.UseSpriteSheetAnimation = false;
                    break;
                default:
                    break;
            }
        }
        private void MenuBoundryCheck() {
            // With a two-member enum, index 2 wraps to Resume and index -1 wraps to the last
            // value, 1.
            if ((int)G.cPauseSelect > G.GetEnumValues(typeof(G.ePauseSelect)).Length - 1) {
                G.cPauseSelect = G.ePauseSelect.Resume;
            } else if ((int)G.cPauseSelect < 0) {
                G.cPauseSelect = (G.ePauseSelect)(G.GetEnumValues(typeof(G.ePauseSelect)).Length - 1);
            }
        }
    }
}
