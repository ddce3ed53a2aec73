/*
 * Wraps the shared primitive as a circle whose size is stored as its diameter in SizeX and SizeY,
 * and draws it through the shared draw helper.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNACS1Lib
{
    public class XNACS1Circle : XNACS1Primitive
    {
        public XNACS1Circle(Vector2 center, float radius, String tex)
            : base(PrimitiveType.PrimitiveCircle, BlendState.AlphaBlend,
                   center, new Vector2(2 * radius, 2 * radius), tex)
        {
        }
        public XNACS1Circle(Vector2 center, float radius)
            : base(PrimitiveType.PrimitiveCircle, BlendState.AlphaBlend,
                   center, new Vector2(2 * radius, 2 * radius), null)
        {
        }

        public XNACS1Circle()
            : base(PrimitiveType.PrimitiveCircle, BlendState.AlphaBlend)
        {
        }

        internal XNACS1Circle(PrimitiveType type)
            : base(type, BlendState.AlphaBlend)
        {
        }

        /// <summary>
        /// Radius is derived from SizeX alone, but setting it writes both axes, so radius 5 gives a
        /// 10 by 10 size.
        /// </summary>
        public float Radius
        {
            get { return SizeX / 2.0f; }
            set { SizeX = 2 * value; SizeY = 2 * value; }
        }

        protected override void DrawPrimitive()
        {
            // A non-empty sprite-sheet rectangle draws only that region of the texture; otherwise
            // the whole texture is used. When no texture is set, the flat colour replaces the
            // texture tint.
            if (m_UseSpriteSheet && (!m_SpriteSourceRect.IsEmpty))
            {
                sm_DrawHelper.DrawCircle(Center, Radius, m_SpriteSourceRect,
                    m_Rotate, (m_Texture == null) ? m_Color : m_TextureColor, m_Texture);
            }
            else
            {
                sm_DrawHelper.DrawCircle(Center, Radius, null,
                        m_Rotate, (m_Texture == null) ? m_Color : m_TextureColor, m_Texture);
            }
        }
    }

}
