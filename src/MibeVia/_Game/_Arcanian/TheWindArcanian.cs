/*
 * Makes the wind hero: a light-green Arcanian with WindBlade, MultipleWindBlade and MegaWindBlade,
 * whose player index sets only its bound's colour.
 */
using MibeVia._Game._Skills;
using MibeVia._Game._Skills._Wind;
using Microsoft.Xna.Framework;

namespace MibeVia._Game._Arcanian
{
    public class TheWindArcanian : Arcanian
    {
        public TheWindArcanian(Vector2 position, PlayerIndex playerIndex)
            : base(position, playerIndex, "Wind Arcanian", Color.LightGreen,
                   new SkillSet(new WindBlade(), new MultipleWindBlade(), new MegaWindBlade(), null))
        {
        }
    }
}
