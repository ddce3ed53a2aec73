using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNACS1Lib
{
    /// <summary>
    /// Holds the auto-draw set, in drawing order, and the set of travelling objects, and draws
    /// primitives in world coordinates through the drawing camera. Without a graphics device it
    /// keeps both sets and draws nothing.
    /// </summary>
    internal class XNACS1LibDrawHelper
    {
        private const int kDiskSize = 64;

        private List<XNACS1Primitive> m_DrawSet = new List<XNACS1Primitive>();
        private List<GameObject> m_TravelSet = new List<GameObject>();
        private SpriteBatch m_SpriteBatch;
        private Texture2D m_White, m_Disk;
        private SpriteFont m_Font;
        private TextureManager m_Textures;
        private Matrix m_WorldToPixel = Matrix.Identity;

        internal XNACS1LibDrawHelper(GraphicsDevice device, TextureManager textures, SpriteFont font)
        {
            m_Textures = textures;
            m_Font = font;
            if (device == null)
                return;
            m_SpriteBatch = new SpriteBatch(device);
            m_White = new Texture2D(device, 1, 1);
            m_White.SetData(new[] { Color.White });
            // A white disk for untextured circles.
            m_Disk = new Texture2D(device, kDiskSize, kDiskSize);
            Color[] disk = new Color[kDiskSize * kDiskSize];
            float r = kDiskSize / 2f;
            for (int y = 0; y < kDiskSize; y++)
                for (int x = 0; x < kDiskSize; x++)
                    disk[y * kDiskSize + x] = (new Vector2(x + 0.5f - r, y + 0.5f - r).Length() <= r) ? Color.White : Color.Transparent;
            m_Disk.SetData(disk);
        }

        #region Sets
        internal void UpdateTravelSet(GameObject obj)
        {
            m_TravelSet.Remove(obj);
            if (obj.ShouldTravel)
                m_TravelSet.Add(obj);
        }

        internal void AddToDrawSet(XNACS1Primitive p) { if (!m_DrawSet.Contains(p)) m_DrawSet.Add(p); }
        internal void RemoveFromDrawSet(XNACS1Primitive p) { m_DrawSet.Remove(p); }
        internal bool IsInDrawSet(XNACS1Primitive p) { return m_DrawSet.Contains(p); }
        internal void RemoveAllFromDrawSet() { m_DrawSet.Clear(); }

        /// <summary>Moves the travelling objects and steps the animations of the drawn ones.</summary>
        internal void TravelAndAnimate()
        {
            foreach (GameObject obj in m_TravelSet.ToArray())
                obj.Travel();
            foreach (XNACS1Primitive p in m_DrawSet.ToArray())
                p.UpdateAnimation();
        }
        #endregion

        #region Drawing
        internal bool HasTexture(string name)
        {
            return m_Textures != null && m_Textures.FindTexture(name) != null;
        }

        /// <summary>
        /// The part of a sprite sheet that holds one frame, counted across the rows; empty when
        /// there is no texture or no sheet.
        /// </summary>
        internal Rectangle SpriteFrame(string texture, int columns, int rows, int padding, int frame)
        {
            Texture2D tex = (m_Textures == null || columns <= 0 || rows <= 0) ? null : m_Textures.FindTexture(texture);
            if (tex == null)
                return Rectangle.Empty;
            int w = tex.Width / columns, h = tex.Height / rows;
            frame = Math.Max(0, Math.Min(frame, columns * rows - 1));
            return new Rectangle((frame % columns) * w + padding, (frame / columns) * h + padding, w - 2 * padding, h - 2 * padding);
        }

        internal void DrawCircle(Vector2 center, float radius, Rectangle? srcRect, float rotateDegrees, Color tint, string texture)
        {
            Draw(center, new Vector2(2 * radius, 2 * radius), srcRect, rotateDegrees, tint, texture, m_Disk);
        }

        internal void DrawRectangle(Vector2 center, float width, float height, Rectangle? srcRect, float rotateDegrees, Color tint, string texture)
        {
            Draw(center, new Vector2(width, height), srcRect, rotateDegrees, tint, texture, m_White);
        }

        internal void DrawLabel(Vector2 center, string label, Color color)
        {
            if (m_SpriteBatch == null || m_Font == null || string.IsNullOrEmpty(label))
                return;
            Vector2 pixel = Vector2.Transform(center, m_WorldToPixel);
            m_SpriteBatch.DrawString(m_Font, label, pixel - m_Font.MeasureString(label) / 2, color);
        }

        private void Draw(Vector2 center, Vector2 size, Rectangle? srcRect, float rotateDegrees, Color tint, string texture, Texture2D plain)
        {
            if (m_SpriteBatch == null)
                return;
            Texture2D tex = m_Textures.FindTexture(texture) ?? plain;
            Rectangle src = srcRect ?? tex.Bounds;
            Vector2 pixelSize = new Vector2(size.X * Math.Abs(m_WorldToPixel.M11), size.Y * Math.Abs(m_WorldToPixel.M22));
            // World y points up and pixel y down, so a counter-clockwise world turn is a negative
            // turn on screen.
            m_SpriteBatch.Draw(tex, Vector2.Transform(center, m_WorldToPixel), src, tint,
                -MathHelper.ToRadians(rotateDegrees), new Vector2(src.Width, src.Height) / 2,
                pixelSize / new Vector2(src.Width, src.Height), SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draws the background over the whole view, then the auto-draw set in its order, then the
        /// status line at the bottom of the window.
        /// </summary>
        internal void DrawAll(XNACS1Camera camera, string background, string status)
        {
            m_WorldToPixel = camera.WorldToPixel;
            m_SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            Texture2D bg = m_Textures.FindTexture(background);
            if (bg != null)
                m_SpriteBatch.Draw(bg, m_SpriteBatch.GraphicsDevice.Viewport.Bounds, Color.White);
            foreach (XNACS1Primitive p in m_DrawSet)
                p.Draw();
            if (m_Font != null && !string.IsNullOrEmpty(status))
                m_SpriteBatch.DrawString(m_Font, status,
                    new Vector2(4, m_SpriteBatch.GraphicsDevice.Viewport.Height - m_Font.LineSpacing - 2), Color.White);
            m_SpriteBatch.End();
        }
        #endregion
    }
}
