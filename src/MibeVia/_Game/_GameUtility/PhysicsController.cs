/*
 * Bounces a moving XNACS1Circle off the floor. When the circle heads downward with its center
 * within a small band above its radius, it is snapped onto the floor. Its horizontal speed is then
 * cut by friction, and its vertical speed is turned upward and scaled by elasticity. Both factors
 * are clamped to 0..1 by their setters.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace MibeVia._Game._GameUtility
{
    public class PhysicsController
    {
        private const float BALL_PERCENTAGE = 0.05f;
        private float mFriction = 0.2f;
        private float mElasticity = 0.9f;

        public PhysicsController()
        {
        }

        public float Elasticity
        {
            get { return mElasticity; }
            set { mElasticity = MathHelper.Clamp(value, 0.0f, 1.0f); }
        }

        public float Friction
        {
            get { return mFriction; }
            set { mFriction = MathHelper.Clamp(value, 0.0f, 1.0f); }
        }

        public void UpdateByFakePhysics(XNACS1Circle circle)
        {
            if (!circle.HasNonZeroVelocity())
                return;

            // The tolerance is 5% of the radius: radius 2 gives 0.1, so the floor check triggers
            // while CenterY < 2.1.
            float mAPSILONony = circle.Radius * BALL_PERCENTAGE;
            float mAPSILONonBound = circle.Radius + mAPSILONony;

            if (circle.CenterY < mAPSILONonBound && circle.VelocityY < 0.0f)
            {
                // Gravity.CalcVeloCurrentState is applied only when the center has actually sunk
                // below the radius, not inside the tolerance band.
                if (circle.CenterY < circle.Radius)
                    circle.VelocityY = Gravity.CalcVeloCurrentState(circle.VelocityY);

                circle.CenterY = circle.Radius;
                if (System.Math.Abs(circle.VelocityY) < mAPSILONony)
                    circle.VelocityY = 0.0f;

                circle.VelocityX *= 1.0f - mFriction;
                // Math.Abs makes the result point upward whatever sign the downward speed had.
                circle.VelocityY = mElasticity * System.Math.Abs(circle.VelocityY);
            }

            if (System.Math.Abs(circle.VelocityX) < float.Epsilon)
                circle.VelocityX = 0.0f;
        }
    }
}
