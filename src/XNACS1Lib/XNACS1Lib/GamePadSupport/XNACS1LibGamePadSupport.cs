/*
 * Plain data structs that group a game pad's state into one place each: trigger values, thumbstick
 * vectors, and D-pad and other buttons as XNA ButtonState values. They hold only public fields
 * with no logic, so callers fill and read them directly.
 */
namespace XNACS1Lib.XNACS1Lib.GamePadSupport
{
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework;

    public struct TriggersOnGamePad
    {
        public float Left;
        public float Right;
    }

    public struct ThumbSticksOnGamePad
    {
        public Vector2 Left;
        public Vector2 Right;
    }


    public struct DPadOnGamePad
    {
        public ButtonState Down;
        public ButtonState Left;
        public ButtonState Right;
        public ButtonState Up;
    }

    public struct AllButtonsOnGamePad
    {
        public ButtonState A;
        public ButtonState B;
        public ButtonState X;
        public ButtonState Y;
        public ButtonState Back;
        public ButtonState LeftShoulder;
        public ButtonState LeftStick;
        public ButtonState RightShoulder;
        public ButtonState RightStick;
        public ButtonState Start;
    }
}
