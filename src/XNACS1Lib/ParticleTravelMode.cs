using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace XNACS1Lib
{
    /// <summary>
    /// Values number from 0 in declared order, so reordering them changes any stored number.
    /// </summary>
    public enum ParticleTravelMode
    {
        Linear, // along velocity
        TransverseSine,  // going back and forth
        CompressionSine, // going toward the centerline traveled then outward
        VerticalSine,
        HorizontalSine,
        RandomDisplace
    };
}
