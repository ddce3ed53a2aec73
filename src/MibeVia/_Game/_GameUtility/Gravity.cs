namespace MibeVia._Game._GameUtility {
    public static class Gravity {
        /// <summary>
        /// Stored Gravity Constants
        /// </summary>
        private const float DEFAULT_GRAVITY = 0.098f;
        /// <summary>
        /// Each tick this amount is subtracted from velocity. For example, 0 becomes -0.098 after
        /// one tick and -0.98 after ten.
        /// </summary>
        private const float PROJECTILE_GRAVITY = 0.098f;
        /// <summary>
        /// Starts at the default value until a caller sets AlternateGravity.
        /// </summary>
        private static float mAlternateGravity = DEFAULT_GRAVITY;
        /// <summary>
        /// Overwritten by every CalcVeloCustom call; shared static state, not per caller.
        /// </summary>
        private static float customGravity = DEFAULT_GRAVITY;
        /// <summary>
        /// Current Gravity State Storage
        /// </summary>
        private static GravityState currentState = GravityState.DefaultGravity;

        /// <summary>
        /// Gravity State Enumerator
        /// </summary>
        public enum GravityState { DefaultGravity, AlternateGravity, NoGravity, AntiGravity, CustomGravity }

        /// <summary>
        /// Setting/Getting Alternate Gravity
        /// </summary>
        public static float AlternateGravity {
            get { return mAlternateGravity; }
            set { mAlternateGravity = value; }
        }

        /// <summary>
        /// Sets a Default Gravity
        /// </summary>
        public static void RunDefaultGravity() {
            currentState = GravityState.DefaultGravity;
        }
        /// <summary>
        /// Sets an No Gravity
        /// </summary>
        public static void RunNoGravity() {
            currentState = GravityState.NoGravity;
        }
        /// <summary>
        /// Sets an Alternate Gravity
        /// </summary>
        public static void RunAlternateGravity() {
            currentState = GravityState.AlternateGravity;
        }
        /// <summary>
        /// Inverts the gravity making objects travel upwards
        /// </summary>
        public static void RunAntiGravity() {
            currentState = GravityState.AntiGravity;
        }

        /// <summary>
        /// Calculate Velocity based on current Gravity State
        /// </summary>
        /// <param name="incVelocity">The pre-computed velocity to inpute gravity values to</param>
        /// <returns>Outputted velocity with gravity values applied</returns>
        public static float CalcVeloCurrentState(float incVelocity) {
            return CalcVelo(incVelocity, currentState);
        }
        /// <summary>
        /// Calculates Velocity based on incoming Gravity State
        /// </summary>
        /// <param name="incVelocity">The pre-computed velocity to inpute gravity values to</param>
        /// <param name="incState">The gravity enum state you want to base your calculation on</param>
        /// <returns></returns>
        public static float CalcVeloSpecState(float incVelocity, GravityState incState) {
            return CalcVelo(incVelocity, incState);
        }
        /// <summary>
        /// Calculates Velocity based on custom Gravity
        /// </summary>
        /// <param name="incVelocity">The pre-computed velocity to inpute gravity values to</param>
        /// <param name="incGravity">Your custom gravity you want to base your calculation on</param>
        /// <returns></returns>
        public static float CalcVeloCustom(float incVelocity, float incGravity) {
            // Stores the value so CalcVelo's CustomGravity case can read it. It does not change
            // currentState.
            customGravity = incGravity;
            return CalcVelo(incVelocity, GravityState.CustomGravity);
        }
        //Private Methods
        private static float CalcVelo(float incVelocity, GravityState incState) {
            // Gravity pulls toward negative velocity; AntiGravity adds the same magnitude instead.
            // Unknown states fall back to default gravity.
            switch (incState) {
                case GravityState.DefaultGravity:
                    return incVelocity - DEFAULT_GRAVITY;
                case GravityState.AlternateGravity:
                    return incVelocity - mAlternateGravity;
                case GravityState.CustomGravity:
                    return incVelocity - customGravity;
                case GravityState.NoGravity:
                    return incVelocity;
                case GravityState.AntiGravity:
                    return incVelocity + DEFAULT_GRAVITY;
                default:
                    return incVelocity - DEFAULT_GRAVITY;
            }// switch
        }// CalcVelo
    }//Gravity
}
