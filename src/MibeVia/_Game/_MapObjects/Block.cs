/*
 * Holds the bounce and friction settings of a rectangular map block, and pushes a circle out of
 * the block when the block is axis aligned. Update is the per-call entry point: it checks
 * alignment and overlap, then AxisAlignedCollision moves the circle out through a single face. It
 * tests landing first, then the left face, the right face and the underside. Subclasses inherit
 * the protected fields and can override either step.
 */
using XNACS1Lib;
using Microsoft.Xna.Framework;
using MibeVia._Global;

namespace MibeVia._Game._MapObjects
{
    public class Block : SolidRectangle
    {
        protected const float ERROR_RATE = 0.05f;
        protected float elasticity;
        protected float friction;

        /// <summary>
        /// Defaults give a bounce factor of 0.9 and no friction; only the last constructor takes
        /// both values from the caller.
        /// </summary>
        public Block(Vector2 location, float incWidth, float incHeight, double degrees)
            : base(location, incWidth, incHeight, degrees)
        {
            elasticity = 0.9f;
            friction = 0;
        }

        public Block(Vector2 location, float incWidth, float incHeight, double degrees, string incTexture)
            : base(location, incWidth, incHeight, degrees, incTexture)
        {
            elasticity = 0.9f;
            friction = 0;
        }

        public Block(Vector2 location, float incWidth, float incHeight, double degrees, string incTexture, float incElasticity, float incFriction)
            : base(location, incWidth, incHeight, degrees, incTexture)
        {
            elasticity = incElasticity;
            friction = incFriction;
        }

        public void SetElasticity(float incElasticity)
        {
            elasticity = incElasticity;
        }

        public void SetFriction(float incFriction)
        {
            friction = incFriction;
        }

        /// <summary>
        /// A rotated block does nothing here; only an aligned block that overlaps the circle gets
        /// resolved.
        /// </summary>
        public override void Update(SolidCircle incCircle)
        {
            if (isAligned && Collided(incCircle))
                AxisAlignedCollision(incCircle);

        }

        /// <summary>
        /// Picks the first matching case of the if/else chain, so at most one face is applied per
        /// call.
        /// </summary>
        public override void AxisAlignedCollision(SolidCircle incCircle)
        {
            float topY = CenterY + Height / 2;
            float bottomY = CenterY - Height / 2;
            float leftX = CenterX - Width / 2;
            float rightX = CenterX + Width / 2;

            // Landing is checked before the sides, so a descending circle that also touches a side
            // ends on top rather than being pushed sideways; horizontal overlap here is tested
            // with half the radius.
            if (!Above(incCircle) && incCircle.VelocityY < 0 && incCircle.CenterX + incCircle.Radius / 2 > leftX && incCircle.CenterX - incCircle.Radius / 2 < rightX)
            {
                // Places the circle's lowest point on the top face, e.g. block center 100, height
                // 20, radius 8 gives CenterY 118; vertical speed is then zeroed while horizontal
                // speed is kept.
                incCircle.CenterY = CenterY + Height / 2 + incCircle.Radius;
                incCircle.IsOnGround(this);
                incCircle.VelocityY = 0;
            }	// OK:  Ball falling down
            else if (!LeftOf(incCircle) && incCircle.CenterY < topY && incCircle.CenterY > bottomY && incCircle.VelocityX > 0)
            {
                // Only the position changes, so the rightward velocity remains and the push
                // repeats on later calls while the circle keeps pressing.
                incCircle.CenterX = CenterX - Width / 2 - incCircle.Radius;
            }	//  OK: ball moves to right
            else if (!RightOf(incCircle) && incCircle.CenterY < topY && incCircle.CenterY > bottomY && incCircle.VelocityX < 0)
                incCircle.CenterX = CenterX + Width / 2 + incCircle.Radius;	//  OK: ball move to left
            else if (bottomY < incCircle.CenterY + incCircle.Radius && incCircle.VelocityY > 0 && incCircle.CenterX + incCircle.Radius > leftX && incCircle.CenterX - incCircle.Radius < rightX)
                incCircle.CenterY = CenterY - Height / 2 - incCircle.Radius;
        }
    }
}
