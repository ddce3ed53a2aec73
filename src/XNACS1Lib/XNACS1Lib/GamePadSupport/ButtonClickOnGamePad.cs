/*
 * Detects a released-to-pressed edge of a gamepad button from per-frame states passed to
 * SetButtonEvent; ButtonHasClicked then reports that edge once.
 */
namespace XNACS1Lib.XNACS1Lib.GamePadSupport
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    internal class ButtonClickOnGamePad
    {
        public bool m_ButtonPressed;
        public bool m_EventValid;

        internal ButtonClickOnGamePad()
        {
            m_ButtonPressed = false;
            m_EventValid = false;
        }

        internal void SetButtonEvent(ButtonState aButton)
        {
            // Held presses never re-arm the event, since the previous state must be released.
            m_EventValid = (aButton == ButtonState.Pressed) && (!m_ButtonPressed);
            m_ButtonPressed = (aButton == ButtonState.Pressed);
        }

        internal bool ButtonHasClicked()
        {
            bool rDidClick = m_EventValid;
            m_EventValid = false;
            // Reading consumes the event, and it counts only if the button is still down.
            return rDidClick && m_ButtonPressed;
        }
    }
}
