/*
 * Holds a single PlayerIndex, set only by the constructor and exposed through a read-only
 * property.
 */
using Microsoft.Xna.Framework;

namespace MibeVia._Utility
{
    class PlayerIndexEventArgs
    {
        private PlayerIndex mPlayerIndex;

        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            mPlayerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return mPlayerIndex; }
        }
    }
}
