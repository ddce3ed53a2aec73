using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNACS1Lib {
    /// <summary>
    /// Orthographic camera that maps a world rectangle onto a pixel viewport, flipping Y so that
    /// world-up is screen-up.
    /// </summary>
    public class XNACS1OrthogonalCamera : XNACS1Camera {
        // specifying the World coordinates
        private Vector2 m_ViewMin;
        private Vector2 m_ViewMax;
        
        // specifying the viewport dimension
        private Vector2 m_ViewSizeInPixels;

        public XNACS1OrthogonalCamera(Vector2 worldMin, Vector2 worldMax, Vector2 viewSize) {
            m_ViewMin = worldMin;
            m_ViewMax = worldMax;
            m_ViewSizeInPixels = viewSize;

            // The projection stays identity, so ComputeView alone does the whole world-to-pixel
            // mapping.
            ComputeProjection();
            ComputeView();
        }

        public Vector2 ViewMin {
            get {
                return m_ViewMin;
            }
            // Each setter rebuilds the view at once. Setting min and then max rebuilds twice, and
            // the first rebuild may use a mismatched pair.
            set {
                m_ViewMin = value;
                ComputeView();
            }
        }
        public Vector2 ViewMax {
            get {
                return m_ViewMax;
            }
            set {
                m_ViewMax = value;
                ComputeView();
            }
        }


        protected override void ComputeProjection() {
            m_Projection = Matrix.Identity;
        }

        /// <summary>
        /// Example: world (0,0)-(500,350) on a 1000x700 viewport gives a scale of (2,-2). World
        /// (0,0) maps to pixel (0,700) and (500,350) to (1000,0). A zero world width or height
        /// makes the scale divide by zero.
        /// </summary>
        protected override void ComputeView() {
            //1 determine view width and height in world coordinates
            Vector2 viewSizeInWC = m_ViewMax - m_ViewMin;

            //2. translate my min WC to origin
            Matrix matrixWCTranslateToOrigin = Matrix.CreateTranslation(-m_ViewMin.X, -m_ViewMin.Y, 0);

            //3. scale to match viewport size
            Matrix matrixWCScaleToViewport = Matrix.CreateScale((m_ViewSizeInPixels.X / viewSizeInWC.X), (-m_ViewSizeInPixels.Y / viewSizeInWC.Y), 1);

            // 4. then translate to pixel space origin
            Matrix matrixWCTranslateToViewOrigin = Matrix.CreateTranslation(0, m_ViewSizeInPixels.Y, 0);

            // 5. compose into final view matrix
            m_View = matrixWCTranslateToOrigin * matrixWCScaleToViewport * matrixWCTranslateToViewOrigin;
        }
    }
}
