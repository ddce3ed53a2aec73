using System.Collections.Generic;
using MibeVia._Utility;
using Microsoft.Xna.Framework;
using XNACS1Lib;
namespace MibeVia._Screens._Model
{
    /// <summary>
    /// Base for every screen. Load must run before Update, since Update uses the input object that
    /// Load creates and Unload sets back to null.
    /// </summary>
    public abstract class Screen
    {
        /// <summary>
        /// This indicates which player is in control of the game session (if any). If it is null, any player
        /// may navigate game state screens and send input to the game itself. If set to a specific player
        /// (e.g., PlayerIndex.One), only that player may navigate those screens and send input to other
        /// screens/gameplay.
        ///
        /// It is technically unnecessary though, as a screen shouldn’t act on another player’s input; but
        /// it would allow you develop a story telling game, like one of Telltale’s games, where only one
        /// player can control the game in their session.
        /// </summary>
        /// 
        //REF: http://blogs.msdn.com/xna/archive/2009/12/24/save-the-sales-pitch-for-sparkle-twist.aspx#9947979
        protected static PlayerIndex? mControllingPlayer;
        public static PlayerIndex? ControllingPlayer { get { return mControllingPlayer; } set { mControllingPlayer = value; } }

        //Input for which all screens will use
        protected InputState input;
        protected List<ThePlayer> thePlayers;
        /// <summary>
        /// Set by Unload and cleared by Load, so a screen that has been unloaded part way through a
        /// frame skips the rest of its update and input handling.
        /// </summary>
        protected bool mUnload;

        //
        // ####################################################################
        //   Runtime methods
        // ####################################################################
        //
        public virtual void Load(List<ThePlayer> inputPlayers)
        {
            mUnload = false;
            thePlayers = inputPlayers;
            input = new InputState();
        }

        /// <summary>
        /// Clears the shared world (music, background, draw set) and leaves the engine paused. The
        /// next screen's Load has to add its own objects again and unpause.
        /// </summary>
        public virtual void Unload()
        {
            //Default pause Game engine
            XNACS1Base.World.Paused = true;
            mUnload = true;
            XNACS1Base.PlayBackgroundAudio(null, 0f);
            XNACS1Base.World.SetBackgroundTexture(null);
            XNACS1Base.World.RemoveAllFromDrawSet();
            input = null;
            thePlayers = null;
        }

        public virtual void Update()
        {
            // After an input handler calls ChangeScreen, this screen may already be unloaded with
            // input set to null, so the flag check keeps it from being used.
            if (!mUnload)
            {
                //Input
                input.Update();
                HandleInput(input);
            }
        }

        #region Friend Methods

        /// <summary>
        /// The exit check calls ChangeScreen, which unloads this screen. Derived screens have to
        /// check mUnload again before reading more input.
        /// </summary>
        public virtual void HandleInput(InputState input)
        {
            //Change to Exiting State
            if (input.IsExit(null))
            {
                MibeVia._Global.G.ChangeScreen(MibeVia._Global.G.eWorldState.Exit);
            }
        }

        #endregion Friend Methods
    }
}
