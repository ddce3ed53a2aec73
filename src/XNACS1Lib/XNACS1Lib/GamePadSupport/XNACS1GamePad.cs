namespace XNACS1Lib.XNACS1Lib.GamePadSupport
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Input;

    /// <summary>
    /// The library's pad: controller one's sticks and button clicks, read once a tick before
    /// UpdateWorld, and vibration for any controller.
    /// </summary>
    public class XNACS1GamePad
    {
        private ButtonClickOnGamePad m_AClick = new ButtonClickOnGamePad();
        private ButtonClickOnGamePad m_BackClick = new ButtonClickOnGamePad();

        public ThumbSticksOnGamePad ThumbSticks;

        internal void Update()
        {
            GamePadState state = GamePad.GetState(PlayerIndex.One);
            ThumbSticks.Left = state.ThumbSticks.Left;
            ThumbSticks.Right = state.ThumbSticks.Right;
            m_AClick.SetButtonEvent(state.Buttons.A);
            m_BackClick.SetButtonEvent(state.Buttons.Back);
        }

        public bool ButtonAClicked() { return m_AClick.ButtonHasClicked(); }
        public bool ButtonBackClicked() { return m_BackClick.ButtonHasClicked(); }

        /// <summary>
        /// Sets the left and right motors of one controller, or of all four when index is null.
        /// </summary>
        public void SetVirbration(PlayerIndex? index, float left, float right)
        {
            if (index.HasValue)
                GamePad.SetVibration(index.Value, left, right);
            else
                for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
                    GamePad.SetVibration(i, left, right);
        }
    }
}
