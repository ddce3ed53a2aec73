namespace MibeVia._Game._GameUtility
{
    /// <summary>
    /// Wind that affects the velocity of all skills. Can be positive, negative, or neutral
    /// </summary>
    public static class Wind
    {
        private const float FORCE_OF_WIND = 0.098f;
        private static float windStrength = 0;

        /// <summary>
        /// ReverseWind flips the negative and positive value of the velocity, while keeping the magnitude the same.
        /// </summary>
        public static void ReverseWind()
        {
            // The allowed range is symmetric, so the reversed value stays within ±100.
            windStrength = -windStrength;
        }

        /// <summary>
        /// Set velocity to zero
        /// </summary>
        public static void SetZeroWind()
        {
            windStrength = 0;
        }

        /// <summary>
        /// Sets the velocity which causes the change in velocity for shells, bombs, meteors, etc.
        /// </summary>
        /// <param name="incWindStrength">Wind strength.</param>
        public static bool SetWind(float incWindStrength)
        {
            // Bounds are inclusive. Out-of-range values, and NaN, leave the current wind unchanged
            // and return false.
            if (incWindStrength >= -100 && incWindStrength <= 100)
            {
                windStrength = incWindStrength;
                return true;
            }
            else
            {
                return false;
            }
        }
        

        /// <summary>
        /// Calculates the change in velocity.
        /// </summary>
        /// <returns>The velocity.</returns>
        /// <param name="incVelocity">Velocity of a shell or whatever else is affected by this velocity</param>
        public static float CalcVelo(float incVelocity)
        {
            // The change added is at most ±0.098 per call. For example, wind 50 adds 0.098 × 0.5 =
            // 0.049, and wind -100 adds -0.098.
            return incVelocity + FORCE_OF_WIND * (windStrength / 100);
        }

        /// <summary>
        /// Gets the wind strength.
        /// </summary>
        /// <returns>The wind.</returns>
        public static float GetWind()
        {
            return windStrength;
        }
    }
}
