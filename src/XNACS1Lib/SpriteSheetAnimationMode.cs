/*
 * Chooses how sprite sheet frames advance: forward, backward or swinging.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace XNACS1Lib
{
    public enum SpriteSheetAnimationMode
    {
        AnimateForward,
        AnimateBackward,
        AnimateSwing
    }
}
