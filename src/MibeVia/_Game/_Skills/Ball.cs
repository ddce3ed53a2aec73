using System;
using System.Linq;
using Microsoft.Xna.Framework;
using XNACS1Lib;
using MibeVia._Game._GameUtility;
using MibeVia._Game._MapObjects;

namespace MibeVia._Game._Skills
{
    /// <summary>
    /// Provide a circle that moves and bounces off the world bounds.
    /// </summary>
    public class Ball : XNACS1Circle
    {
        #region define public constants
        /// <summary>
        /// Only BallMoving advances position. BallAtRest skips all physics until setToMotion is
        /// called.
        /// </summary>
        public enum BallState
        {
            BallAtRest, BallMoving
        };
        #endregion

        #region private attributes
        private BallState currentState;
        private PhysicsController physics;
        #endregion

        #region constructor
        /// <summary>
        /// Ball(center, radius) will create ball at center with radius and start moving.
        /// </summary>
        /// <param name="location">The center of the ball</param>
        /// <param name="radius">The radius of the ball</param>
        public Ball(Vector2 location, float radius)
            : base(location, radius)
        {
            setToMotion();
            physics = new PhysicsController();
        }

        /// <summary>
        /// Ball(center, radius, inctexture) will create a ball and texture it with the inctexture attribute.
        /// </summary>
        /// <param name="location">The center of the ball</param>
        /// <param name="radius">The radius of the ball</param>
        /// <param name="incTexture">The location of the texture</param>
        public Ball(Vector2 location, float radius, string incTexture)
            : base(location, radius)
        {
            physics = new PhysicsController();
            setToMotion();
            Texture = incTexture;
        }
        #endregion

        #region public functions
        /// <summary>
        /// setToMotion will set the ball in motion.
        /// </summary>
        public void setToMotion()
        {
            currentState = BallState.BallMoving;
            ShouldTravel = true;
        }

        /// <summary>
        /// Calculates the mass of the ball.
        /// </summary>
        /// <returns>Returns the mass of the ball with float</returns>
        public float Mass()
        {
            // Mass is taken as the circle's area, πr². For example, a radius of 1 gives about 3.14
            // and a radius of 2 gives about 12.57, so doubling the radius quadruples the mass.
            return (float)(Math.PI * Radius * Radius);
        }

        /// <summary>
        /// update the ball per frame, test the ball for collision with the walls.
        /// </summary>
        public void update()
        {
            switch (currentState)
            {
                case BallState.BallAtRest:
                    break;
                case BallState.BallMoving:
                    updateBallPosition();
                    break;
            }
        }

        /// <summary>
        /// checks if a ball collides with another ball
        /// </summary>
        /// <param name="incCircle">The test ball</param>
        public void updateCollision(Ball incCircle)
        {
            // ok to ball collision
            if (incCircle != null)
                if (Collided(incCircle))
                {
                    // A collision wakes both balls so they move again even if they were resting.
                    setToMotion();
                    incCircle.setToMotion();
                    dualBallCollision(incCircle);
                }
        }
        #endregion

        #region private functions
        /// <summary>
        /// dualBallCollision tests the collision against another ball and changes the trajectory of the ball when it does.
        /// </summary>
        /// <param name="incCircle"></param>
        private void dualBallCollision(Ball incCircle)
        {
            const float kPushPortion = 0.5f;
            // Calculate the direction from THIS to target
            Vector2 diff = incCircle.Center - Center;
            // A zero distance between exactly coincident centres makes the next division produce
            // NaN.
            float   diffLength = diff.Length();
            float   overlap = incCircle.Radius + Radius - diffLength;
            diff = diff / diffLength;   // Make difference unit vector!

            // move the two circles outside of the impact distance
            if (overlap > 0)
            {
                // Each ball is pushed back along its own velocity, scaled by half the overlap. A
                // ball with zero velocity therefore does not move apart.
                overlap = overlap * kPushPortion;
                incCircle.Center -= overlap * incCircle.Velocity;
                Center -= overlap * Velocity;
            }

            #region Velocity after an impact: physics formula
            // * Calculate eleastic collision
            // * Of Baseball (A) with Bat (B) as follow:
            // *
            // *     vaf = (2 * Mb * vbi + vai * (Ma - Mb)) / (Ma + Mb)
            // *     vbf = (2 * Ma * vai - vbi * (Ma - Mb)) / (Ma + Mb)
            // *
            // * The velocities are split into a portion that is normal and parallel to the surface;
            // * only the normal portion changes in the collision.
            float perpX = diff.Y; // Get the perpendicular to the normal!  
            // (Y, -X) is the normal rotated by 90 degrees, giving the tangent along which velocity
            // is kept unchanged.
            float perpY = -diff.X;

            // Get the length for Vin portion for velocities of the pitch and the bat
            float vPitchIna = Vector2.Dot(Velocity, diff);
            float vBatIna = Vector2.Dot(incCircle.Velocity, diff);

            // Get the length for Vout portion
            float vPitchInb = Vector2.Dot(Velocity, new Vector2(perpX, perpY));
            float vBatInb = Vector2.Dot(incCircle.Velocity, new Vector2(perpX, perpY));

            // Resolve the final velocities vectors along both vectors N and T
            float finalPitchVelocityN = V1R(Mass(), vPitchIna, incCircle.Mass(), vBatIna);
            float finalBatVelocityN = V2R(Mass(), vPitchIna, incCircle.Mass(), vBatIna);

            #endregion

            // Assign the final velocities for both the Pitch and the Bat
            Velocity = (finalPitchVelocityN * diff) + (vPitchInb * new Vector2(perpX, perpY));

            incCircle.Velocity = (finalBatVelocityN * diff) + (vBatInb * new Vector2(perpX, perpY));
        }

        private static float V1R(float M1, float V1, float M2, float V2)
        {
            // M1 + M2 is never zero here because masses come from positive radii.
            return (((2 * M2 * V2) + (V1 * (M1 - M2))) / (M1 + M2));
        }
        private static float V2R(float M1, float V1, float M2, float V2)
        {
            return ((2 * M1 * V1) - (V2 * (M1 - M2))) / (M1 + M2);
        }

        /// <summary>
        /// updateBallPosition update the ball position based on an object.
        /// </summary>
        public void updateBallPosition()
        {
            // obtain current rotation angle, for drawing the ball, only
            float rotationChange = (VelocityX / Radius) * 180 / (float)Math.PI;
            // The spin depends on horizontal speed divided by radius, converted to degrees, so the
            // ball looks as if it rolls. This affects only how it is drawn.
            RotateAngle -= rotationChange;

            // collision detection with the world's walls. 
            switch (XNACS1Base.World.ClampAtWorldBound(this))
            {
                // A bottom hit leaves velocity unchanged, so the floor does not bounce the ball.
                // Its motion is left to the physics and gravity below.
                case BoundCollideStatus.CollideBottom:
                    break;

                case BoundCollideStatus.CollideLeft:
                case BoundCollideStatus.CollideRight:
                    VelocityX *= -1;
                    break;

                case BoundCollideStatus.CollideTop:
                    VelocityY *= -1;
                    break;
            }

            // update the velocities in both dimensions for the inertia
            physics.UpdateByFakePhysics(this);

            // make the ball stops when inertia can't hold it
            if (!HasNonZeroVelocity())
            {
                // The ball stops once physics has brought its velocity to zero. After that gravity
                // is not applied, so a resting ball stays put.
                SetState(BallState.BallAtRest);
                ShouldTravel = false;
            }
            else VelocityY = MibeVia._Game._GameUtility.Gravity.CalcVeloCurrentState(VelocityY);  // gravity always affects the ball 
        }

        /// <summary>
        /// the utility function to test ball rest on solid floor
        /// </summary>
        /// <param name="block">The block to test against</param>
        public void TestForRestingOnSolid(Wall block)
        {
            // The ball rests only when it is already still, is above the block's top edge and is
            // horizontally within the block's span.
            if (!HasNonZeroVelocity() && CenterY > block.MaxBound.Y &&
                CenterX > block.MinBound.X && CenterX < block.MaxBound.X)
                currentState = BallState.BallAtRest;
        }

        /// <summary>
        /// Sets the state
        /// </summary>
        /// <param name="incState">The state to switch to</param>
        public void SetState(BallState incState)
        {
            currentState = incState;
        }
        #endregion
    }
}
