/*
 * Serves as a base for solid rectangles that push a circle back out of themselves. A constructor
 * sets size, position and facing from an angle in degrees. Update(SolidCircle) passes an
 * overlapping circle to AxisAlignedCollision only when the rectangle was built unrotated. The
 * resolution only moves the circle's center flush against one edge and never changes its velocity,
 * and rotated rectangles get no response here.
 */
using System;
using System.Linq;
using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace MibeVia._Game
{
    public abstract class SolidRectangle : XNACS1Rectangle
    {
        /// <summary>
        /// Set by the angled constructors only when degrees is exactly 0, so 180 or 360 leave it
        /// false; the parameterless constructor leaves it at its default of false.
        /// </summary>
        protected bool isAligned;

        public SolidRectangle()
            : base()
        {

        }
        public SolidRectangle(Vector2 location, float incWidth, float incHeight, double degrees)
        {
            Center = location;
            Width = incWidth;
            Height = incHeight;

            // Builds a unit facing vector from the angle. For example, 90 degrees gives about (0,
            // 1), because the cosine of the rounded angle is tiny but not exactly zero.
            double radians = degrees * (Math.PI / 180.0d);
            FrontDirection = new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));

            if (degrees == 0)
                isAligned = true;
            else
                isAligned = false;
        }

        /// <summary>
        /// <b>Obsolete</b>
        /// </summary>
        public SolidRectangle(Vector2 location, float incWidth, float incHeight, double degrees, string incTexture)
        {
            Center = location;
            Width = incWidth;
            Height = incHeight;

            double radians = degrees * (Math.PI / 180.0d);
            FrontDirection = new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));
            Texture = incTexture;

            if (degrees == 0)
                isAligned = true;
            else
                isAligned = false;
        }

        /// <summary>
        /// <b>Obsolete</b>
        /// </summary>
        public void Update()
        {
        }

        public virtual void Update(SolidCircle incCircle)
        {
            // Collided is checked first so that the edge tests below can assume the two shapes
            // already overlap.
            if (isAligned && Collided(incCircle))
                AxisAlignedCollision(incCircle);
        }

        /// <summary>
        /// Tests the edges in a fixed order (top, left, right, bottom) and stops at the first
        /// match, so a falling circle over a corner lands on the top instead of being pushed
        /// sideways. Each test needs the circle moving toward that edge, so a circle with zero
        /// velocity is never moved.
        /// </summary>
        public virtual void AxisAlignedCollision(SolidCircle incCircle)
        {
            // Calculate boundaries of the square
            float maxY = this.CenterY + this.Height / 2;
            float minY = this.CenterY - this.Height / 2;
            float minX = this.CenterX - this.Width / 2;
            float maxX = this.CenterX + this.Width / 2;

            // Collided from the top of square
            if (maxY > incCircle.CenterY - incCircle.Radius && incCircle.VelocityY < 0 &&
                incCircle.CenterX + incCircle.Radius > minX && incCircle.CenterX - incCircle.Radius < maxX)
            {
                // Example: a rectangle 4 high centred at y 0 has its top at 2. A radius-1 circle
                // falling at y 2.5 is set to y 3, resting on that edge.
                incCircle.CenterY = this.CenterY + this.Height / 2 + incCircle.Radius;
                return;
            }

            // Collided from the left of square
            if (minX < incCircle.CenterX + incCircle.Radius &&
                incCircle.CenterY < maxY && incCircle.CenterY > minY &&
                incCircle.VelocityX > 0)
            {
                incCircle.CenterX = this.CenterX - this.Width / 2 - incCircle.Radius;
                return;
            }

            // Collided from the right of square
            if (maxX > incCircle.CenterX - incCircle.Radius &&
                incCircle.CenterY < maxY && incCircle.CenterY > minY &&
                incCircle.VelocityX < 0)
            {
                incCircle.CenterX = this.CenterX + this.Width / 2 + incCircle.Radius;
                return;
            }

            // Collided from the bottom of square
            if (minY < incCircle.CenterY + incCircle.Radius && incCircle.VelocityY > 0 &&
                incCircle.CenterX + incCircle.Radius > minX && incCircle.CenterX - incCircle.Radius < maxX)
            {
                incCircle.CenterY = this.CenterY - this.Height / 2 - incCircle.Radius;
                return;
            }
        }
    }
}
