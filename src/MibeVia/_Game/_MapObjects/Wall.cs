/*
 * Bounces Arcanian circles off a rotated solid rectangle. updateWall tests for a hit and hands off
 * to physicsCollision. That method splits the circle's offset and velocity into a part along the
 * wall's front direction and a part along the normal toward the circle. It decides whether the
 * face or an end was hit, pushes the circle just outside, and flips the matching velocity part. It
 * then rebuilds the velocity, scaling the parallel part by 1 - friction and the normal part by
 * elasticity.
 */
using MibeVia._Game._Arcanian;
using MibeVia._Game._GameUtility;
using MibeVia._Utility;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace MibeVia._Game._MapObjects
{
    public class Wall : SolidRectangle
    {
        /// <summary>
        /// Multiplied by the circle radius to get the speed below which the normal velocity is
        /// zeroed.
        /// </summary>
        protected const float ERROR_RATE = 0.05f;
        /// <summary>
        /// Unlike PhysicsController, elasticity and friction are not clamped, so any value goes
        /// straight into the velocity formula.
        /// </summary>
        protected float elasticity;
        protected float friction;

        // ------------------------------------------------------------

        public Wall(Vector2 location, float incWidth, float incHeight, double degrees)
            : base(location, incWidth, incHeight, degrees)
        {
            elasticity = 0.9f;
            friction = 0.0f;
        }

        public Wall(Vector2 location, float incWidth, float incHeight, double degrees, string incTexture)
            : base(location, incWidth, incHeight, degrees, incTexture)
        {
            elasticity = 0.9f;
            friction = 0.0f;
        }

        /// <summary>
        /// The only constructor that takes elasticity and friction; the others use 0.9 and 0.
        /// </summary>
        public Wall(Vector2 location, float incWidth, float incHeight, double degrees, String incTexture, float incElasticity, float incFriction)
            : base(location, incWidth, incHeight, degrees, incTexture)
        {
            elasticity = incElasticity;
            friction = incFriction;
        }

        // ------------------------------------------------------------

        public void SetElasticity(float incElasticity) { elasticity = incElasticity; }
        public void SetFriction(float incFriction) { friction = incFriction; }

        /// <summary>
        /// Returns false whether or not a collision happened.
        /// </summary>
        public virtual bool updateWall(Arcanian incCircle)
        {
            if (Collided(incCircle))
            {
                physicsCollision(incCircle);
            }

            return false;
        }

        protected void physicsCollision(Arcanian incCircle)
        {

            if (Collided(incCircle))
            {
                    // Finding direction vectors in order to reflect off of w/out any offset in distance.
                    Vector2 mWallFrontDirection = FrontDirection;
                    Vector2 center_center = incCircle.Center - Center;
                    float center_center_proj = Vector2.Dot(center_center, mWallFrontDirection);
                    // Center + parallel offset. Find the closest point onto wall.
                    Vector2 closestPointOnWall = Center + center_center_proj * mWallFrontDirection;
                    
                    // Orthagonal offset from ball to wall.
                    Vector2 normalToClosestWallPoint = incCircle.Center - closestPointOnWall;
                    normalToClosestWallPoint.Normalize();

                    // Signed distance of the circle center from the wall's center line; the sign
                    // tells which side the circle is on.
                    float normal_center_proj = Vector2.Dot(center_center, normalToClosestWallPoint);

                    // Velocity split into a part along the wall and a part along the normal; these
                    // two parts are what get reflected and damped below.
                    float ballParallel_velocity_proj = Vector2.Dot(incCircle.Velocity, mWallFrontDirection);
                    float ballNormal_velocity_proj = Vector2.Dot(incCircle.Velocity, normalToClosestWallPoint);

                    //-------------------------
                    // Begin Reflection

                    // If we encounter a collision on a horizontal surface.
                    if (Math.Abs(center_center_proj) < Width / 2 + incCircle.Radius / 2)
                    {
                        // Radius 2 and height 4 give 4, so a face hit needs the center within 4 of
                        // the center line; the circle is then placed exactly 4 away on its own
                        // side.
                        float YBound = incCircle.Radius + Height / 2;

                        if (Math.Abs(normal_center_proj) < YBound)
                        {
                            // The normal speed goes through Gravity.CalcVeloCurrentState before
                            // being reversed.
                            ballNormal_velocity_proj = Gravity.CalcVeloCurrentState(ballNormal_velocity_proj);

                            // Place outside wall.
                            incCircle.Center = closestPointOnWall + Math.Sign(normal_center_proj) * (YBound * normalToClosestWallPoint);
                            ballNormal_velocity_proj *= -1.0f;
                        }

                        
                    }

                    // Else, just do the same if we encounter a collision on a vertical.
                    if (Math.Abs(center_center_proj) >= Width / 2 + incCircle.Radius / 2)
                    {
                        // The face test uses half the radius but this one uses the full radius.
                        // With width 10 and radius 2, offsets below 6 count as face hits and
                        // offsets from 6 up to 7 as end hits.
                        float XBound = incCircle.Radius + Width / 2;

                        if (Math.Abs(center_center_proj) < XBound)
                        {
                            // Place outside wall.
                            incCircle.Center = Center + normal_center_proj * normalToClosestWallPoint + Math.Sign(center_center_proj) * (XBound * mWallFrontDirection);
                            // The circle is kept at its normal offset but moved to XBound along
                            // the wall; then the parallel speed is reversed.
                            ballParallel_velocity_proj *= -1.0f;
                        }
                    }

                    // Radius 2 gives 0.1, so a normal speed smaller than that after the bounce is
                    // zeroed, letting a resting circle stop jittering.
                    float APSILON = ERROR_RATE * incCircle.Radius;

                    if (Math.Abs(ballNormal_velocity_proj) < APSILON)
                    {
                        ballNormal_velocity_proj = 0.0f;
                    }

                    if (Math.Abs(ballParallel_velocity_proj) < float.Epsilon)
                        ballParallel_velocity_proj = 0.0f;

                    // With the default friction 0 and elasticity 0.9, the parallel speed is kept
                    // whole and 90% of the normal speed survives.
                    incCircle.Velocity = (ballParallel_velocity_proj * mWallFrontDirection * (1 - friction)
                        + ballNormal_velocity_proj * normalToClosestWallPoint * elasticity);
                
            }
        }
    }
}
