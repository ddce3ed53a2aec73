/*
 * Defines a plain Skill subclass with no behaviour of its own. Its constructor sets a brown image
 * with a radius of 5, a base damage of 15, an explosion radius of 20 and its name.
 */
using Microsoft.Xna.Framework;
using MibeVia._Game;
using MibeVia._Game._Skills;

namespace MibeVia._Game._Skills._Earth
{
    class EarthMoleProjectile : Skill
    {
        private const float EMP_RADIUS                  = 5f;
        private const float EMP_DAMAGE                  = 15f;
        private const float EMP_EXPLOSION               = 20f;
        private const string EMP_TEXTURE                = "";
        private const string EMP_NAME                   = "Earth Mole Projectile";

        public EarthMoleProjectile()
        {
            // The colour is set directly on the skill image, and that image is then resized on the
            // next line.
            GetSkillImage().Color = Color.Brown;
            GetSkillImage().Radius = EMP_RADIUS;
            SetSkillImageTexture(EMP_TEXTURE);
            SetBaseDamage(EMP_DAMAGE);
            GetExplosionRadius().Radius = EMP_EXPLOSION;
            SetName(EMP_NAME);
        }
    }
}
