using Microsoft.Xna.Framework;

namespace XNACS1Lib
{
    /// <summary>
    /// A camera maps world coordinates to the window's pixels through its projection and view.
    /// </summary>
    public abstract class XNACS1Camera
    {
        protected Matrix m_Projection = Matrix.Identity;
        protected Matrix m_View = Matrix.Identity;

        /// <summary>World to pixel transform used for drawing.</summary>
        internal Matrix WorldToPixel { get { return m_View * m_Projection; } }

        protected abstract void ComputeProjection();
        protected abstract void ComputeView();
    }
}
