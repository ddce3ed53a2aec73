/*
 * Makes the fire hero: an orange-red Arcanian with Fireball, MultipleFireBall and MegaFireBall,
 * whose player index sets only its bound's colour.
 */
using MibeVia._Game._Skills;
using MibeVia._Game._Skills._Fire;
using Microsoft.Xna.Framework;

namespace MibeVia._Game._Arcanian
{
    public class TheFireArcanian : Arcanian
    {
        public TheFireArcanian(Vector2 position, PlayerIndex playerIndex)
            : base(position, playerIndex, "Fire Arcanian", Color.OrangeRed,
                   new SkillSet(new Fireball(), new MultipleFireBall(), new MegaFireBall(), null))
        {
        }
    }
}
