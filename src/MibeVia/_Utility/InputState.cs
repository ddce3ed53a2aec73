/*
 * Tracks keyboard and gamepad state for up to G.MAX_INPUT players and turns it into edge-triggered
 * queries. Update must run once per frame before any query. It shifts each player's current
 * snapshot into the Last arrays and polls fresh state, so every IsNew* method compares this frame
 * against the previous one and fires only on the frame a key or button changes. Given a player,
 * the IsNew* methods check only that player; given null, they try players One to Four in order.
 * The named helpers combine those checks into menu and game actions, and Update publishes per-pad
 * connection flags to G.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MibeVia._Utility
{
    public class InputState
    {
        #region Fields

        /// <summary>
        /// Indexed by PlayerIndex cast to int. All four arrays are written only by Update, and
        /// before its first call they hold default states with nothing pressed and no pad
        /// connected.
        /// </summary>
        public readonly KeyboardState[] CurrentKeyboardStates;
        public readonly GamePadState[] CurrentGamePadStates;

        public readonly KeyboardState[] LastKeyboardStates;
        public readonly GamePadState[] LastGamePadStates;

        /// <summary>
        /// Sticky per-player flag that is set once a pad reports connected; nothing in this class
        /// sets it back to false, so comparing it with the current IsConnected separates an
        /// unplugged pad from one never plugged in.
        /// </summary>
        public readonly bool[] GamePadWasConnected;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructs a new input state.
        /// </summary>
        public InputState()
        {
            // All arrays share the length G.MAX_INPUT, which Update and IsConnected rely on when
            // indexing them.
            CurrentKeyboardStates = new KeyboardState[MibeVia._Global.G.MAX_INPUT];
            CurrentGamePadStates = new GamePadState[MibeVia._Global.G.MAX_INPUT];

            LastKeyboardStates = new KeyboardState[MibeVia._Global.G.MAX_INPUT];
            LastGamePadStates = new GamePadState[MibeVia._Global.G.MAX_INPUT];

            GamePadWasConnected = new bool[MibeVia._Global.G.MAX_INPUT];
        }


        #endregion

        #region Public Methods


        /// <summary>
        /// Reads the latest state of the keyboard and gamepad.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < MibeVia._Global.G.MAX_INPUT; i++)
            {
                // The copy must happen before polling; reversing the order would make Last equal
                // Current, and no IsNew* query could ever fire. Because the Last arrays start as
                // default states, a key already held at the first Update counts as a new press.
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = Keyboard.GetState((PlayerIndex)i);
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                // Keep track of whether a gamepad has ever been
                // connected, so we can detect if it is unplugged.
                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }

            // Indexes 0 to 3 are read directly, so G.MAX_INPUT must be at least 4 or these lines
            // read past the arrays.
            MibeVia._Global.G.P1Connected = CurrentGamePadStates[0].IsConnected;
            MibeVia._Global.G.P2Connected = CurrentGamePadStates[1].IsConnected;
            MibeVia._Global.G.P3Connected = CurrentGamePadStates[2].IsConnected;
            MibeVia._Global.G.P4Connected = CurrentGamePadStates[3].IsConnected;
        }

        //****
        // PRIMARY UTILITY
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // With a player given, playerIndex just echoes it. With null, the four recursive calls
            // short-circuit, so playerIndex reports the first player, in order One to Four, whose
            // key went down this frame. If none did, it ends as PlayerIndex.Four from the last
            // call, which callers should ignore when the result is false.
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                // True only on the frame the key goes from up to down; holding the key returns
                // false on every later frame.
                return (CurrentKeyboardStates[i].IsKeyDown(key) &&
                        LastKeyboardStates[i].IsKeyUp(key));
            }
            else
            {
                // Accept input from any player.
                return (IsNewKeyPress(key, PlayerIndex.One, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Two, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Three, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Four, out playerIndex));
            }
        }

        /// <summary>
        /// Uses the same down-now, up-last-frame test and null-player search as IsNewKeyPress, so
        /// both return the same result for the same arguments.
        /// </summary>
        public bool IsNewKeyDown(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentKeyboardStates[i].IsKeyDown(key) &&
                        LastKeyboardStates[i].IsKeyUp(key));
            }
            else
            {
                // Accept input from any player.
                return (IsNewKeyDown(key, PlayerIndex.One, out playerIndex) ||
                        IsNewKeyDown(key, PlayerIndex.Two, out playerIndex) ||
                        IsNewKeyDown(key, PlayerIndex.Three, out playerIndex) ||
                        IsNewKeyDown(key, PlayerIndex.Four, out playerIndex));
            }
        }
        /// <summary>
        /// Reverse edge: true only on the frame a key is released, meaning it is up now and was
        /// down in the previous snapshot.
        /// </summary>
        public bool IsNewKeyUp(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentKeyboardStates[i].IsKeyUp(key) &&
                        LastKeyboardStates[i].IsKeyDown(key));
            }
            else
            {
                // Accept input from any player.
                return (IsNewKeyUp(key, PlayerIndex.One, out playerIndex) ||
                        IsNewKeyUp(key, PlayerIndex.Two, out playerIndex) ||
                        IsNewKeyUp(key, PlayerIndex.Three, out playerIndex) ||
                        IsNewKeyUp(key, PlayerIndex.Four, out playerIndex));
            }
        }

        /// <summary>
        /// Gamepad counterpart of IsNewKeyPress. Thumbstick directions such as LeftThumbstickUp are
        /// tested as buttons here, so a stick push counts once, on the frame it first registers.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentGamePadStates[i].IsButtonDown(button) &&
                        LastGamePadStates[i].IsButtonUp(button));
            }
            else
            {
                // Accept input from any player.
                return (IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
        }



        /// <summary>
        /// True on the frame a button is released, with the same null-player search as the other
        /// IsNew* methods.
        /// </summary>
        public bool IsNewButtonUp(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentGamePadStates[i].IsButtonUp(button) &&
                        LastGamePadStates[i].IsButtonDown(button));
            }
            else
            {
                // Accept input from any player.
                return (IsNewButtonUp(button, PlayerIndex.One, out playerIndex) ||
                        IsNewButtonUp(button, PlayerIndex.Two, out playerIndex) ||
                        IsNewButtonUp(button, PlayerIndex.Three, out playerIndex) ||
                        IsNewButtonUp(button, PlayerIndex.Four, out playerIndex));
            }

        }

        /// <summary>
        /// Takes the player number 1 to 4; any other number returns false.
        /// </summary>
        public bool IsConnected(int thePlayerIndex)
        {
            // Player numbers are 1-based here while the arrays are 0-based, so 1 reads index 0 and
            // G.MAX_INPUT reads the last entry. A value of 0, a negative number or anything above
            // G.MAX_INPUT returns false instead of indexing out of range. The result reflects the
            // current frame only, unlike GamePadWasConnected.
            if ((thePlayerIndex <= 0) || (thePlayerIndex > MibeVia._Global.G.MAX_INPUT))
                return false;
            else return CurrentGamePadStates[thePlayerIndex - 1].IsConnected;
        }

        /// <summary>
        /// Any of four inputs counts. Because of short-circuiting, playerIndex comes from the last
        /// check evaluated, which is the matching one when the result is true.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Escape, B and Back also drive IsPauseGame and IsExit, so one press can satisfy several
        /// of these queries in the same frame, and the caller's order of checks decides which
        /// action wins.
        /// </summary>
        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }


        /// <summary>
        /// Callers that don't need the reporting player get it through this discarded local.
        /// </summary>
        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }


        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        public bool IsMenuLeft(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Left, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadLeft, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickLeft, controllingPlayer, out playerIndex);
        }

        public bool IsMenuRight(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Right, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadRight, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickRight, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Unlike IsExit, this also accepts Start, which is shared with IsMenuSelect and IsPause.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                    IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                    IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Only Space or Start starts from here; Enter and A do not.
        /// </summary>
        public bool IsSelectScreenStart(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }
        public bool IsExit(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }
        public bool IsSelect(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex);
        }
        /// <summary>
        /// Keys.Back is the Backspace key, not the gamepad Back button, so cancelling and exiting
        /// use different keyboard keys.
        /// </summary>
        public bool IsCancel(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Enter and Start are also IsA and IsMenuSelect inputs, so the same press registers there
        /// too.
        /// </summary>
        public bool IsPause(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        public bool IsA(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Keyboard-only release test for C; together with IsKeyCDown it tracks a press and a later
        /// release across frames.
        /// </summary>
        public bool IsKeyCUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyUp(Keys.C, controllingPlayer, out playerIndex);
        }
        public bool IsKeyCDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyDown(Keys.C, controllingPlayer, out playerIndex);
        }
        /// <summary>
        /// Gamepad only, unlike IsCancel, which also accepts Backspace.
        /// </summary>
        public bool IsB(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex);
        }                    

        public bool IsKeyXUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyUp(Keys.X, controllingPlayer, out playerIndex);
        }
        public bool IsKeyXDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyDown(Keys.X, controllingPlayer, out playerIndex);
        }
        public bool IsX(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewButtonPress(Buttons.X, controllingPlayer, out playerIndex);
        }                


        public bool IsY(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewButtonPress(Buttons.Y, controllingPlayer, out playerIndex);
        }

        public bool IsKeyZUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyUp(Keys.Z, controllingPlayer, out playerIndex);
        }
        public bool IsKeyZDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyDown(Keys.Z, controllingPlayer, out playerIndex);
        }        

        /// <summary>
        /// Passes straight to XNA, where L drives the low-frequency left motor and R the
        /// high-frequency right motor, each from 0 to 1. The vibration continues until it is
        /// changed, so callers must set 0 and 0 to stop it.
        /// </summary>
        public void SetVirbration(PlayerIndex index, float L, float R)
        {
            GamePad.SetVibration(index, L, R);
        }

        #endregion
    }
}
