/*
 * Declares the abstract base for XNACS1Lib's drawable objects. Subclasses supply drawing, travel,
 * animation and auto-draw set membership. A single static draw helper, set through SetDrawHelper,
 * is shared by all instances.
 */
namespace XNACS1Lib
{
    public abstract class GameObject
    {
        internal static XNACS1LibDrawHelper sm_DrawHelper;
        internal bool m_Visible = true;
        internal bool m_IsAnimated = false;

        #region Public methods and properties
        public bool ShouldTravel
        {
            get { return m_ShouldTravel; }
            set
            {
                m_ShouldTravel = value;
                // The flag is stored before the helper is told, so the helper sees the new value.
                // SetDrawHelper must have run before this setter is used.
                sm_DrawHelper.UpdateTravelSet(this);
            }
        }
        public abstract bool IsAnimated { get; set;}
        public abstract void UpdateAnimation();
        #endregion 

        #region Internal methods and properties
        internal static void SetDrawHelper(XNACS1LibDrawHelper drawHelper)
        {
            sm_DrawHelper = drawHelper;
        }
        internal abstract void Draw();

        #region Motion related methods and properties

        internal bool m_ShouldTravel = false;
        internal abstract void Travel();

        #endregion

        #region Auto Draw
        public abstract void AddToAutoDrawSet();
        public abstract void RemoveFromAutoDrawSet();
        public abstract void TopOfAutoDrawSet();
        public abstract bool IsInAutoDrawSet();
        #endregion

        #endregion
    }
}
