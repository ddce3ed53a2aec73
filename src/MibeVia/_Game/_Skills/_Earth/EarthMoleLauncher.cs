/*
 * Defines an EarthMole variant with a radius of 5, damage of 15 and an explosion radius of 20.
 * When it explodes, it launches an EarthMoleProjectile that carries on from the impact point.
 */
using Microsoft.Xna.Framework;
using MibeVia._Game._Skills;

namespace MibeVia._Game._Skills._Earth
{
    class EarthMoleLauncher : EarthMole
    {
        private const float     EML_RADIUS      = 5f;
        private const float     EML_DAMAGE      = 15f;
        private const float     EML_EXPLOSION   = 20f;
        private const string    EML_TEXTURE     = "";
        private const string    EML_NAME        = "Earth Mole Launcher";

        public EarthMoleLauncher()
        {
            GetSkillImage().Radius = EML_RADIUS;
            SetSkillImageTexture(EML_TEXTURE);
            SetBaseDamage(EML_DAMAGE);
            GetExplosionRadius().Radius = EML_EXPLOSION;
            SetName(EML_NAME);
        }

        public override void Explode()
        {
            EarthMoleProjectile emp = new EarthMoleProjectile();
            // The projectile is fired with power 10 from the launcher's current angle and centre.
            // Its velocity is then replaced by the launcher's, so it keeps the launcher's motion,
            // and all of this happens before base.Explode runs.
            emp.FireSkill(10, RotateAngle, Center);
            emp.Velocity = Velocity;

            base.Explode();
        }
    }
}
