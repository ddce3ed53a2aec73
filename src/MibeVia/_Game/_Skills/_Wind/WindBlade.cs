using XNACS1Lib;
using Microsoft.Xna.Framework;
using MibeVia._Global;
using MibeVia._Game._MapObjects;
using MibeVia._Game._GameUtility;

namespace MibeVia._Game._Skills._Wind
{
    class WindBlade : Skill
    {
        /// <summary>
        /// Scales extra wind acceleration on top of the normal wind step.
        /// </summary>
        const float INIT_WIND_SCALAR = 0.5f;
        const float WB_RADIUS = 3;
        const float WB_DAMAGE = 40;
        const float WB_EXPLOSION = 5;
        const string WB_TEXTURE = "Skills/windblade";
        const string WB_NAME = "Wind Blade";
        
        private float windScaler;

        public WindBlade()
        {
            GetSkillImage().Texture = WB_TEXTURE;
            GetSkillImage().Color = Color.Green;
            windScaler = INIT_WIND_SCALAR;
            // The texture is set before the radius, because the base constructor sized the image
            // at 10.
            GetSkillImage().Radius = WB_RADIUS;
            SetBaseDamage(WB_DAMAGE);
            // explosion radius
            GetExplosionRadius().Radius = WB_EXPLOSION;            
            // aesthetics
            SetName(WB_NAME);
            explodeColor = Color.White;
        }

        public override Skill CopySkill()
        {
            return new WindBlade();
        }
        /// <summary>
        /// fire the wind blade.
        /// </summary>
        public override void FireSkill(float initPower, float initAngle, Vector2 initLocation)
        {
            XNACS1Base.PlayACue("windblade");
            // The radius is reset on every fire, so any change made while in flight does not carry
            // over to the next shot.
            GetSkillImage().Radius = WB_RADIUS;
            base.FireSkill(initPower, initAngle, initLocation);
        }
        /// <summary>
        /// This function is focused on rendering, should be called every update cycle
        /// </summary>
        public override void UpdateSkill()
        {
            // force_free_move:
            CheckShotBounds();
            // skill image aesthetics:
            GetSkillImage().Center = Center;
            // GetExplosionRadius setup

            GetExplosionRadius().Center = Center;

            // Unlike the base update, this one does not set FrontDirection. The blade spins 10
            // degrees per frame instead of facing its heading.
            UpdateEmitter();
            // arbitrary rotation change for the arrow itself
            GetSkillImage().RotateAngle += 10;

            // unique movements for a wind skill with a different acceleration requirement
            VelocityX = Wind.CalcVelo(VelocityX) + (Wind.CalcVelo(VelocityX) - VelocityX) * windScaler;

            VelocityY = Gravity.CalcVeloCurrentState(VelocityY);            
        }
    }
}
