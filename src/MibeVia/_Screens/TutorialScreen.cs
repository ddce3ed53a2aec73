using MibeVia._Global;
using MibeVia._Screens._Model;
using MibeVia._Utility;

namespace MibeVia._Screens {
    /// <summary>
    /// The tutorial shown over the paused first match: one page at a time, G.cTutorialState, and
    /// select goes to the next. Its page art is missing, so a page shows its number.
    /// </summary>
    public sealed class TutorialScreen : Screen {
        private static TutorialScreen instance;

        private XNACS1Lib.XNACS1Rectangle mMask;
        private XNACS1Lib.XNACS1Rectangle mPage;

        private TutorialScreen() {
            // Nothing calls Load on this screen, so it makes its own input. It runs while G is
            // being set up, so it reads no G field here.
            this.input = new InputState();
        }

        public static TutorialScreen Instance() {
            if (instance == null)
                instance = new TutorialScreen();
            return instance;
        }

        /// <summary>
        /// Pauses the world and shows the current page over it.
        /// </summary>
        public void Activate() {
            G.InTutorial = true;
            XNACS1Lib.XNACS1Base.World.Paused = true;
            Microsoft.Xna.Framework.Vector2 size = XNACS1Lib.XNACS1Base.World.WorldDimension;
            this.mMask = new XNACS1Lib.XNACS1Rectangle(G.WorldStartPoint + size / 2, size.X, size.Y);
            this.mMask.Color = new Microsoft.Xna.Framework.Color(0, 0, 0, 125);
            this.mPage = new XNACS1Lib.XNACS1Rectangle(G.WorldStartPoint + size / 2, size.X * 0.6f, size.Y * 0.6f);
            this.mPage.Color = Microsoft.Xna.Framework.Color.White;
            this.ShowPage();
        }

        /// <summary>
        /// Removes the page and resumes the world with the match music. The first visit is over,
        /// and the next tutorial starts again at its first page.
        /// </summary>
        public void Unactivate() {
            this.mMask.RemoveFromAutoDrawSet();
            this.mMask = null;
            this.mPage.RemoveFromAutoDrawSet();
            this.mPage = null;
            G.cTutorialState = G.eTutorialState.Page0;
            G.FirstTime = false;
            G.InTutorial = false;
            XNACS1Lib.XNACS1Base.World.Paused = false;
            XNACS1Lib.XNACS1Base.PlayBackgroundAudio("LordOfSky", 0.5f);
        }

        public override void Unload() {
        }

        public override void HandleInput(InputState input) {
            if (input.IsSelect(null)) {
                if (G.cTutorialState < G.eTutorialState.Page15) {
                    G.cTutorialState++;
                    this.ShowPage();
                } else {
                    G.ToggleTutorial();
                }
            }
        }

        private void ShowPage() {
            this.mPage.Label = "Tutorial page " + ((int)G.cTutorialState + 1) + " of " + ((int)G.eTutorialState.Page15 + 1)
                + "\nEnter or A: next page";
        }
    }
}
