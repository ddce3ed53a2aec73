using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace MibeVia._Screens
{
    /// <summary>
    /// The highlight over the chosen area on the map-select screen. It is half-transparent, so the
    /// area's sign under it stays readable.
    /// </summary>
    public class SelectBox : XNACS1Rectangle
    {
        public SelectBox(Vector2 center, float width, float height)
            : base(center, width, height)
        {
            Color = Color.Yellow * 0.3f;
        }
    }
}
