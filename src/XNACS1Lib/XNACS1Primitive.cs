using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNACS1Lib
{
    /// <summary>
    /// A circle or rectangle in world coordinates. A new primitive joins the auto-draw set at once
    /// and is drawn, moved by its velocity while it travels, and animated by the library each tick.
    /// </summary>
    public abstract class XNACS1Primitive : GameObject
    {
        internal enum PrimitiveType { PrimitiveCircle, PrimitiveRectangle }

        private PrimitiveType m_Type;
        protected Vector2 m_Center;
        private Vector2 m_Size;
        /// <summary>
        /// True while the center is the anchor, so Width and Height grow on both sides.
        /// </summary>
        protected bool m_CenterReference = true;
        protected float m_Rotate;       // degrees
        /// <summary>
        /// Half-transparent white until a colour is set, so a primitive whose art is missing does
        /// not hide what lies behind it.
        /// </summary>
        protected Color m_Color = Color.White * 0.5f;
        protected Color m_TextureColor = Color.White;
        /// <summary>
        /// The texture name handed to the draw helper: the name when its resource exists, null
        /// when it has none, so a primitive with missing art is drawn in its own colour.
        /// </summary>
        protected string m_Texture;
        private string m_TextureName;
        private Vector2 m_Velocity;
        private string m_Label;
        private Color m_LabelColor = Color.Black;

        // Sprite sheet: frames are counted across the rows, so in a 10 by 2 sheet the first frame
        // of the second row is frame 10.
        protected bool m_UseSpriteSheet;
        protected Rectangle m_SpriteSourceRect;
        private int m_SheetColumns, m_SheetRows, m_SheetPadding;
        private int m_BeginFrame, m_EndFrame, m_CurrentFrame;
        private int m_TicksPerFrame, m_TickCount;
        private SpriteSheetAnimationMode m_AnimationMode;
        private int m_SwingStep = 1;

        internal XNACS1Primitive(PrimitiveType type, BlendState blend, Vector2 center, Vector2 size, string texture)
        {
            Init(type, blend, center, size, texture);
            AddToAutoDrawSet();
        }

        internal XNACS1Primitive(PrimitiveType type, BlendState blend)
            : this(type, blend, Vector2.Zero, new Vector2(1, 1), null)
        {
        }

        internal void Init(PrimitiveType type, BlendState blend, Vector2 center, Vector2 size, string texture)
        {
            m_Type = type;
            m_Center = center;
            m_Size = size;
            m_TextureName = texture;
            m_Rotate = 0;
            m_CenterReference = true;
        }

        #region Position and size
        public Vector2 Center { get { return m_Center; } set { m_Center = value; } }
        public float CenterX { get { return m_Center.X; } set { m_Center.X = value; } }
        public float CenterY { get { return m_Center.Y; } set { m_Center.Y = value; } }
        protected float SizeX { get { return m_Size.X; } set { m_Size.X = value; } }
        protected float SizeY { get { return m_Size.Y; } set { m_Size.Y = value; } }
        public Vector2 MinBound { get { return m_Center - m_Size / 2; } }
        public Vector2 MaxBound { get { return m_Center + m_Size / 2; } }

        public float RotateAngle { get { return m_Rotate; } set { m_Rotate = value; } }

        /// <summary>
        /// The unit vector the primitive faces, the x-axis turned by RotateAngle. Setting a zero
        /// vector leaves the angle as it is.
        /// </summary>
        public Vector2 FrontDirection
        {
            get
            {
                double r = MathHelper.ToRadians(m_Rotate);
                return new Vector2((float)Math.Cos(r), (float)Math.Sin(r));
            }
            set
            {
                if (value != Vector2.Zero)
                    m_Rotate = MathHelper.ToDegrees((float)Math.Atan2(value.Y, value.X));
            }
        }
        #endregion

        #region Motion
        public Vector2 Velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public float VelocityX { get { return m_Velocity.X; } set { m_Velocity.X = value; } }
        public float VelocityY { get { return m_Velocity.Y; } set { m_Velocity.Y = value; } }

        /// <summary>
        /// The unit vector of the velocity, or zero when the primitive does not move.
        /// </summary>
        public Vector2 VelocityDirection
        {
            get { return HasNonZeroVelocity() ? Vector2.Normalize(m_Velocity) : Vector2.Zero; }
        }

        public bool HasNonZeroVelocity()
        {
            return m_Velocity != Vector2.Zero;
        }

        internal override void Travel()
        {
            m_Center += m_Velocity;
        }
        #endregion

        #region Appearance
        public bool Visible { get { return m_Visible; } set { m_Visible = value; } }
        public string Texture { get { return m_TextureName; } set { m_TextureName = value; } }
        public Color Color { get { return m_Color; } set { m_Color = value; } }
        public string Label { get { return m_Label; } set { m_Label = value; } }
        public Color LabelColor { get { return m_LabelColor; } set { m_LabelColor = value; } }
        #endregion

        #region Sprite sheet
        public bool UseSpriteSheet { get { return m_UseSpriteSheet; } set { m_UseSpriteSheet = value; } }
        public bool UseSpriteSheetAnimation { get { return m_IsAnimated; } set { m_IsAnimated = value; } }
        public override bool IsAnimated { get { return m_IsAnimated; } set { m_IsAnimated = value; } }

        /// <summary>
        /// The current frame, counted across the rows of the sheet from its top-left frame.
        /// </summary>
        public int CurrentSpriteSheetFrameX { get { return m_CurrentFrame; } }

        public void SetTextureSpriteSheet(string texture, int numColumns, int numRows, int padding = 0)
        {
            m_TextureName = texture;
            m_SheetColumns = numColumns;
            m_SheetRows = numRows;
            m_SheetPadding = padding;
            m_BeginFrame = m_EndFrame = m_CurrentFrame = 0;
        }

        public void SetTextureSpriteAnimationFrames(int beginX, int beginY, int endX, int endY, int ticksPerFrame,
            SpriteSheetAnimationMode mode = SpriteSheetAnimationMode.AnimateForward)
        {
            m_BeginFrame = beginY * m_SheetColumns + beginX;
            m_EndFrame = endY * m_SheetColumns + endX;
            m_TicksPerFrame = ticksPerFrame;
            m_AnimationMode = mode;
            m_TickCount = 0;
            m_SwingStep = 1;
            m_CurrentFrame = (mode == SpriteSheetAnimationMode.AnimateBackward) ? m_EndFrame : m_BeginFrame;
        }

        /// <summary>
        /// Moves one frame on after ticksPerFrame calls while animated: forward and backward wrap
        /// round, swing turns at either end.
        /// </summary>
        public override void UpdateAnimation()
        {
            if (!m_IsAnimated || ++m_TickCount < m_TicksPerFrame)
                return;
            m_TickCount = 0;
            switch (m_AnimationMode)
            {
                case SpriteSheetAnimationMode.AnimateForward:
                    m_CurrentFrame = (m_CurrentFrame >= m_EndFrame) ? m_BeginFrame : m_CurrentFrame + 1;
                    break;
                case SpriteSheetAnimationMode.AnimateBackward:
                    m_CurrentFrame = (m_CurrentFrame <= m_BeginFrame) ? m_EndFrame : m_CurrentFrame - 1;
                    break;
                case SpriteSheetAnimationMode.AnimateSwing:
                    if (m_CurrentFrame + m_SwingStep > m_EndFrame || m_CurrentFrame + m_SwingStep < m_BeginFrame)
                        m_SwingStep = -m_SwingStep;
                    m_CurrentFrame = MathHelper.Clamp(m_CurrentFrame + m_SwingStep, m_BeginFrame, m_EndFrame);
                    break;
            }
        }
        #endregion

        #region Collision and relative position
        /// <summary>
        /// Circles and rectangles touch when their shapes meet; rectangles are taken as unrotated.
        /// </summary>
        public virtual bool Collided(XNACS1Primitive otherPrimitive)
        {
            if (otherPrimitive == null)
                return false;
            bool meCircle = m_Type == PrimitiveType.PrimitiveCircle;
            bool otherCircle = otherPrimitive.m_Type == PrimitiveType.PrimitiveCircle;
            if (meCircle && otherCircle)
            {
                float r = (SizeX + otherPrimitive.SizeX) / 2;
                return Vector2.DistanceSquared(m_Center, otherPrimitive.m_Center) <= r * r;
            }
            if (meCircle || otherCircle)
            {
                XNACS1Primitive circle = meCircle ? this : otherPrimitive;
                XNACS1Primitive rect = meCircle ? otherPrimitive : this;
                Vector2 closest = Vector2.Clamp(circle.m_Center, rect.MinBound, rect.MaxBound);
                float r = circle.SizeX / 2;
                return Vector2.DistanceSquared(circle.m_Center, closest) <= r * r;
            }
            Vector2 min = MinBound, max = MaxBound;
            Vector2 otherMin = otherPrimitive.MinBound, otherMax = otherPrimitive.MaxBound;
            return min.X <= otherMax.X && otherMin.X <= max.X && min.Y <= otherMax.Y && otherMin.Y <= max.Y;
        }

        /// <summary>Whether this center is higher than the other's.</summary>
        public bool Above(XNACS1Primitive other) { return CenterY > other.CenterY; }
        /// <summary>Whether this center is left of the other's.</summary>
        public bool LeftOf(XNACS1Primitive other) { return CenterX < other.CenterX; }
        /// <summary>Whether this center is right of the other's.</summary>
        public bool RightOf(XNACS1Primitive other) { return CenterX > other.CenterX; }
        #endregion

        #region Drawing
        protected abstract void DrawPrimitive();

        internal override void Draw()
        {
            if (!m_Visible)
                return;
            m_Texture = sm_DrawHelper.HasTexture(m_TextureName) ? m_TextureName : null;
            m_SpriteSourceRect = sm_DrawHelper.SpriteFrame(m_Texture, m_SheetColumns, m_SheetRows, m_SheetPadding, m_CurrentFrame);
            DrawPrimitive();
            sm_DrawHelper.DrawLabel(m_Center, m_Label, m_LabelColor);
        }

        public override void AddToAutoDrawSet() { sm_DrawHelper.AddToDrawSet(this); }
        public override void RemoveFromAutoDrawSet() { sm_DrawHelper.RemoveFromDrawSet(this); }
        public override void TopOfAutoDrawSet() { sm_DrawHelper.RemoveFromDrawSet(this); sm_DrawHelper.AddToDrawSet(this); }
        public override bool IsInAutoDrawSet() { return sm_DrawHelper.IsInDrawSet(this); }
        #endregion
    }
}
