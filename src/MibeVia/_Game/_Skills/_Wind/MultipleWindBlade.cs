/*
 * Fires three WindBlades one after another, all with the same power, angle and origin. The wrapper
 * itself has almost no radius, deals no damage and does not travel. FireSkill launches the first
 * blade at once and stores the launch values. UpdateSkill counts frames and uses those values to
 * release the second blade at tick 15 and the third at tick 30. IsTravelling reports the blades'
 * state, not the wrapper's.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;
using MibeVia._Game._Skills;

namespace MibeVia._Game._Skills._Wind
{
    class MultipleWindBlade : WindBlade
    {
        private const int       WB1_RELEASE                     = 15;
        private const int       WB2_RELEASE                     = 30;

        private const float     MULTI_WB_DAMAGE                 = 40;
        private const float     MULTI_WB_RADIUS                 = 3f;
        private const float     MULTI_WB_EXPLOSION              = 5f;
        private const int       REQ_TP                          = 60;

        private const string    MULTI_WB_TEXTURE                = "Skills/windblade";
        private const string    MULTI_WB_NAME                   = "Multi Wind Blade";

        private const bool      MULTI_WB_DELAY                  = true;

        /// <summary>
        /// Counts UpdateSkill calls since the last FireSkill, and FireSkill resets it to zero.
        /// </summary>
        private int ticksSinceFire;

        /// <summary>
        /// These store the launch values, so the delayed blades leave from the same spot with the
        /// same power and angle as the first.
        /// </summary>
        private float currentPower;
        private float currentAngle;
        private Vector2 currentLocation;

        private WindBlade wb1,
                          wb2,
                          wb3;
        public MultipleWindBlade()
        {
            wb1 = new WindBlade();
            wb2 = new WindBlade();
            wb3 = new WindBlade();
            // A tiny image, zero damage and zero explosion radius keep the wrapper from acting as
            // a projectile; only the three blades carry damage 40 and explosion radius 5.
            GetSkillImage().Radius = 0.01f;
            wb1.GetSkillImage().Radius = MULTI_WB_RADIUS;
            wb2.GetSkillImage().Radius = MULTI_WB_RADIUS;
            wb3.GetSkillImage().Radius = MULTI_WB_RADIUS;
            wb1.GetSkillImage().Texture = MULTI_WB_TEXTURE;
            wb2.GetSkillImage().Texture = MULTI_WB_TEXTURE;
            wb3.GetSkillImage().Texture = MULTI_WB_TEXTURE;

            SetBaseDamage(0);
            wb1.SetBaseDamage(MULTI_WB_DAMAGE);
            wb2.SetBaseDamage(MULTI_WB_DAMAGE);
            wb3.SetBaseDamage(MULTI_WB_DAMAGE);

            GetExplosionRadius().Radius = 0;
            wb1.GetExplosionRadius().Radius = MULTI_WB_EXPLOSION;
            wb2.GetExplosionRadius().Radius = MULTI_WB_EXPLOSION;
            wb3.GetExplosionRadius().Radius = MULTI_WB_EXPLOSION;

            SetName(MULTI_WB_NAME);
            wb1.SetName(MULTI_WB_NAME);
            wb2.SetName(MULTI_WB_NAME);
            wb3.SetName(MULTI_WB_NAME);

            ticksSinceFire = 0;
            requiredTP = REQ_TP;
            explodeColor = Color.White;
        }

        public override Skill CopySkill()
        {
            // Returns a fresh instance, so no tick count or stored launch values carry over to the
            // copy.
            return new MultipleWindBlade();
        }

        public override void FireSkill(float initPower, float initAngle, Vector2 initLocation)
        {
            XNACS1Base.PlayACue("windblade");
            wb1.FireSkill(initPower, initAngle, initLocation);
            // The wrapper is fired to (-1100, -1100), then stopped and removed from drawing, so it
            // serves only as a timer in the skill list.
            base.FireSkill(initPower, initAngle, new Vector2(-1100, -1100));
            ShouldTravel = false;
            GetSkillImage().RemoveFromAutoDrawSet();
            GetSkillImage().Center = Center;
            // The second and third blades are cleared here so they only appear when UpdateSkill
            // releases them.
            wb2.Disappear();
            wb3.Disappear();
            currentPower = initPower;
            currentAngle = initAngle;
            currentLocation = initLocation;
            ticksSinceFire = 0;
            requiredTP = REQ_TP;
        }

        public override void UpdateSkill()
        {
            ticksSinceFire++;
            // Equality checks make each release happen once: blade two fires at tick 15 and blade
            // three at tick 30. After that, the wrapper leaves the skill list and the counter can
            // no longer match either value.
            if (ticksSinceFire == WB1_RELEASE)
            {
                wb2.FireSkill(currentPower, currentAngle, currentLocation);
                XNACS1Base.PlayACue("windblade");
            }
            if (ticksSinceFire == WB2_RELEASE)
            {
                wb3.FireSkill(currentPower, currentAngle, currentLocation);
                XNACS1Base.PlayACue("windblade");
                RemoveFromSkillList();
            }
        }

        public override bool GetDelay()
        {
            // Always returns true, since the value comes from a constant.
            return MULTI_WB_DELAY;
        }

        public override bool IsTravelling()
        {
            // Returns true while any blade image is still in the auto-draw set, and false only
            // once all three have left it.
            if(wb1.GetSkillImage().IsInAutoDrawSet() ||  wb2.GetSkillImage().IsInAutoDrawSet() || wb3.GetSkillImage().IsInAutoDrawSet())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
