using Microsoft.Xna.Framework;
using XNACS1Lib;
using MibeVia._Game._GameUtility;

namespace MibeVia._Game._Skills._Fire
{
    /// <summary>
    /// Oversized Fireball. It keeps the base flight and collision, with its own size, damage, blast
    /// radius, texture and a spin.
    /// </summary>
    class MegaFireBall : Fireball
    {
        /*Constant Variables
         * ==================
         * MegaFireBall is a super-sized Fireball*/
        private const float MEGAFIREBALL_SIZE = 3f;
        private const float MEGAFIREBALL_DAMAGE = 100f;
        private const float RADIUS_DECAY_RATE = 0.002f;
        private const float MEGAFIREBALL_EXPLOSION = 50f;
        private const float MEGAFIREBALL_ROTATIONRATE = 0.2f;
        private const int REQ_TP = 0;
        private const string MEGAFIREBALL_TEXTURE = "Skills/fireballultimate";
        private const string MEGAFIREBALL_NAME = "Mega Fireball";
        //for animation
        private float rotation;

        public MegaFireBall()
            : base()
        {
            SetBaseDamage(MEGAFIREBALL_DAMAGE);
            GetSkillImage().Radius = MEGAFIREBALL_SIZE;
            GetExplosionRadius().Radius = MEGAFIREBALL_EXPLOSION;
            SetName(MEGAFIREBALL_NAME);
            GetSkillImage().Texture = MEGAFIREBALL_TEXTURE;
            // Zero, so firing this skill needs no TP.
            requiredTP = REQ_TP;
            explodeColor = Color.OrangeRed;
        }

        public override void FireSkill(float initPower, float initAngle, Vector2 initLocation)
        {
            // This skill itself is launched, through the four-argument overload, not a plain
            // Fireball clone. Size and spin are set after it, so every shot starts at radius 3 and
            // spin step 0, whatever the previous shot left.
            XNACS1Base.PlayACue("megafireball");
            FireSkill(initPower, initAngle, initLocation, this);
            //reset radius length
            GetSkillImage().Radius = MEGAFIREBALL_SIZE;
            //start rotating at 0;
            rotation = 0f;
        }

        public override void UpdateSkill()
        {
            //Check if on the screen
            CheckShotBounds();

            //animation
            rotation += MEGAFIREBALL_ROTATIONRATE;

            //update image location and rotation
            GetSkillImage().Center = Center;
            // rotation grows by 0.2 each frame and the running total is subtracted, so the spin
            // speeds up. After three frames the image has turned 0.2 + 0.4 + 0.6 = 1.2.
            GetSkillImage().RotateAngle -= rotation;

            //update explosion radius collision
            GetExplosionRadius().Center = Center;

            //apply phyics
            //apply gravity to Y-component
            VelocityY = Gravity.CalcVeloCurrentState(VelocityY);
            //apply wind to X-component
            VelocityX = Wind.CalcVelo(VelocityX);
        }
    }
}
