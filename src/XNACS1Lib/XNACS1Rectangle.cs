/*
 * Wraps the shared primitive as a rectangle. It can be sized directly, placed by its lower-left
 * corner or right-edge midpoint, or stretched between two end points with a matching rotation. The
 * m_CenterReference flag decides whether width and height changes keep the center or the
 * lower-left corner fixed. The corner and right setters clear that flag, and SetEndPoints rebuilds
 * the primitive through Init.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNACS1Lib
{
    /// <summary>represent a Rectangle for drawing
    /// </summary>
    public class XNACS1Rectangle : XNACS1Primitive
    {
        public XNACS1Rectangle(Vector2 center, float width, float height, String tex)
            : base(PrimitiveType.PrimitiveRectangle, BlendState.AlphaBlend,
                   center, new Vector2(width, height), tex)
        {
        }

        public XNACS1Rectangle(Vector2 center, float width, float height)
            : base(PrimitiveType.PrimitiveRectangle, BlendState.AlphaBlend,
                   center, new Vector2(width, height), null)
        {
        }

        /// <summary>create an object between two points
        /// </summary>
        /// <param name="aPos">point A</param>
        /// <param name="bPos">point B</param>
        /// <param name="width">width of object (if 0 then single pixel line)</param>
        /// <param name="tex">texture, could be "dline" for single-pixels</param>
        public XNACS1Rectangle(Vector2 aPos, Vector2 bPos, float width, String tex)
            : base(PrimitiveType.PrimitiveRectangle, BlendState.AlphaBlend)
        {
            this.Texture = tex;
            SetEndPoints(aPos, bPos, width);
        }

        /// <summary>Creates a rectangle with size 1x1 at center 0,0
        /// </summary>
        public XNACS1Rectangle()
            : base(PrimitiveType.PrimitiveRectangle, BlendState.AlphaBlend)
        {

        }

        public float Width
        {
            set
            {
                // With the flag cleared, the left edge stays put. For example, a width of 4 at
                // center x 10 (left edge 8) changed to 6 moves the center to 11, which leaves the
                // left edge at 8.
                if (!m_CenterReference) m_Center.X -= SizeX / 2.0f - value / 2.0f;
                SizeX = value;
            }
            get { return SizeX; }
        }

        public float Height
        {
            set
            {
                // Same rule vertically: with the flag cleared, the bottom edge stays fixed while
                // the height changes.
                if (!m_CenterReference) m_Center.Y -= SizeY / 2.0f - value / 2.0f;
                SizeY = value;
            }
            get { return SizeY; }
        }

        /// <summary>The Lower-Left Corner
        /// </summary>
        public Vector2 LowerLeft  
        {
            set
            {
                CenterX = value.X + SizeX / 2.0f;
                CenterY = value.Y + SizeY / 2.0f;
                // Clearing the flag makes later Width and Height changes keep this corner in
                // place.
                m_CenterReference = false;
            }
            get { return new Vector2(Center.X - SizeX / 2.0f, Center.Y - SizeY / 2.0f); }
        }

        public Vector2 Right
        {
            set
            {
                CenterX = value.X - SizeX / 2.0f;
                CenterY = value.Y;
                // Because the flag is cleared, a later width change keeps the left edge fixed, not
                // this right point.
                m_CenterReference = false;
            }
            get { return new Vector2(Center.X + SizeX / 2.0f, Center.Y); }
        }

        /// <summary> center,angle -> SetEndPoints
        /// </summary>
        public void SetEndPoints(Vector2 aPos, Vector2 bPos, float width)
        {
            // Uses the segment's midpoint as the center and its length as the rectangle's width.
            // Init receives the current Texture, which is why the two-point constructor assigns
            // Texture first.
            var classVector = bPos - aPos;
            var len = classVector.Length();
            var classCenter = (0.5f) * (aPos + bPos);
            var classSize = new Vector2(len, width);
            Init(PrimitiveType.PrimitiveRectangle,
                BlendState.AlphaBlend, classCenter, classSize, Texture);
            // Very short segments skip the rotation, which avoids dividing by a near-zero length;
            // in that case this method sets no angle.
            if (len > 0.001f)
            {
                classVector /= len; // normalize
                // ArcCos gives 0 to 180 degrees, and the angle is negated when the direction
                // points down, giving -180 to 180. For example, a at (0,0) and b at (0,-2) give
                // length 2, center (0,-1) and angle -90.
                RotateAngle = (float)Math.Acos(classVector.X); 
                RotateAngle *= 180.0f / (float)Math.PI;  // ArcCos returns Radian!
                if (classVector.X > 0) // the result degree falls between 0 - 180, since ArcCos returns only 0 to Pi
                {
                    if (classVector.Y < 0) RotateAngle = -RotateAngle;
                }
                else
                {
                    if (classVector.Y < 0) RotateAngle = -RotateAngle;
                }
            }
        }

        protected override void DrawPrimitive()
        {
            // Same as the circle: a non-empty sprite-sheet rectangle selects a texture region, and
            // the flat colour is used when there is no texture.
            if (m_UseSpriteSheet && (!m_SpriteSourceRect.IsEmpty))
            {
                sm_DrawHelper.DrawRectangle(Center, SizeX, SizeY, m_SpriteSourceRect,
                    m_Rotate, (m_Texture == null) ? m_Color : m_TextureColor, m_Texture);
            }
            else
                sm_DrawHelper.DrawRectangle(Center, SizeX, SizeY, null,
                        m_Rotate, (m_Texture == null) ? m_Color : m_TextureColor, m_Texture);
        }
    }

}
