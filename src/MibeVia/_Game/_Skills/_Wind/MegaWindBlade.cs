/*
 * Builds the strongest wind skill on top of WindBlade, reusing WindBlade's firing but replacing
 * its per-frame movement. The constructor runs after WindBlade's and overwrites its radius,
 * damage, explosion radius, name, texture and TP cost, so the values set here are the ones that
 * apply. Each frame the image spins faster, and the ball moves by plain gravity and wind without
 * WindBlade's extra wind scaling.
 */
using XNACS1Lib;
using Microsoft.Xna.Framework;
using MibeVia._Global;
using MibeVia._Game._MapObjects;
using MibeVia._Game._GameUtility;

namespace MibeVia._Game._Skills._Wind
{
    class MegaWindBlade : WindBlade
    {
        private const float MEGA_WINDBLADE_SIZE = 3;
        private const float MEGA_WINDBLADE_DAMAGE = 200;
        private const float MEGA_WINDBLADE_EXPLOSION = 5;
        private const string MWB_NAME = "Mega Wind Blade";
        private const string MEGA_WINDBLADE_TEXTURE = "Skills/windultimate";
        private const float MEGA_WINDBLADE_ROTATIONRATE = 5;
        private const int REQ_TP = 0;

        private float rotation;

        public MegaWindBlade()
        {
            GetSkillImage().Radius = MEGA_WINDBLADE_SIZE;
            SetBaseDamage(MEGA_WINDBLADE_DAMAGE);
            GetExplosionRadius().Radius = MEGA_WINDBLADE_EXPLOSION;
            SetName(MWB_NAME);
            GetSkillImage().Texture = MEGA_WINDBLADE_TEXTURE;
            requiredTP = REQ_TP;
            explodeColor = Color.White;
        }
        /// <summary>
        /// Changes the global fire skill function to accommodate the needs for the mega wind blade
        /// </summary>
        /// <param name="initPower"></param>
        /// <param name="initAngle"></param>
        /// <param name="initLocation"></param>
        public override void FireSkill(float initPower, float initAngle, Vector2 initLocation)
        {
            XNACS1Base.PlayACue("megawindblade");
            // WindBlade.FireSkill runs here, and it also plays the ordinary wind blade cue and
            // resets the image radius to its own size, so the radius is set again afterwards.
            base.FireSkill(initPower, initAngle, initLocation);
            GetSkillImage().Radius = MEGA_WINDBLADE_SIZE;
            // Clearing the spin counter makes each new shot start spinning slowly again.
            rotation = 0;
        }

        public override void UpdateSkill()
        {
            // force_free_move:
            CheckShotBounds();
            // arbitrary rotation change for the arrow itself
            rotation += MEGA_WINDBLADE_ROTATIONRATE;
            // skill image aesthetics:
            GetSkillImage().Center = Center;
            // Subtracting a growing counter makes the spin accelerate: over three frames rotation
            // is 5, 10 and 15, so the angle has dropped by 30 degrees in total.
            GetSkillImage().RotateAngle -= rotation;

            // GetExplosionRadius setup
            GetExplosionRadius().Center = Center;            
            VelocityY = Gravity.CalcVeloCurrentState(VelocityY);
            VelocityX = Wind.CalcVelo(VelocityX);
        }
    }
}
