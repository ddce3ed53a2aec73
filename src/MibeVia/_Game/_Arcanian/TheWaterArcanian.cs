/*
 * Makes the water hero: a dodger-blue Arcanian with WaterStream, DoubleWaterStream and
 * UltimateWaterStream, whose player index sets only its bound's colour.
 */
using MibeVia._Game._Skills;
using MibeVia._Game._Skills._Water;
using Microsoft.Xna.Framework;

namespace MibeVia._Game._Arcanian
{
    public class TheWaterArcanian : Arcanian
    {
        public TheWaterArcanian(Vector2 position, PlayerIndex playerIndex)
            : base(position, playerIndex, "Water Arcanian", Color.DodgerBlue,
                   new SkillSet(new WaterStream(), new DoubleWaterStream(), new UltimateWaterStream(), null))
        {
        }
    }
}
