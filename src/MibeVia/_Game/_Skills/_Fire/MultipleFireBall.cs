using System.Linq;

namespace MibeVia._Game._Skills._Fire {
    /// <summary>
    /// Skill class to demonstrate 'combo' type abilities.
    /// </summary>
    class MultipleFireBall : Fireball {
        /// <summary>
        /// Tick at which the second fireball fires. The third fires at 30 ticks, which is half a
        /// second at 60 ticks per second.
        /// </summary>
        private const int FB1_RELASE = 15; // Ticks Passed
        private const int FB2_RELASE = 30; // Tick Passed
        /// <summary>
        /// The angle offset is added to currentAngle directly; the unit the base skill expects is
        /// not shown here.
        /// </summary>
        private const float ANGLE_DEVIATION = 5f; // Degree Difference. 2nd Fireball will spawn at current angle + DEV. Third at current angle - DEV
        private const int REQ_TP = 60; // 1 Second
        private const float MULTIFIREBALL_RADIUS = 3f; // Square size fireball (diameter)
        private const float MULTIFIREBALL_DAMAGE = 15f; //Damage done from fireball
        private const float MULTIFREBALL_EXPLOSION = 20f; // Square size explosion (radius)
        private const string MULTI_FB_NAME = "Multi Fireball"; //Name of Skill
        private const bool FIREBALL_DELAY = true;

        Fireball fb1, fb2, fb3; // Secondary Fireballs
        int ticksSinceFire; // Tiems since fired 1st fireball
        //Variables to remember firing paramaters for 'delayed' fireballs
        float currentPower;
        float currentAngle;
        Microsoft.Xna.Framework.Vector2 currentLoaction;

        /// <summary>
        /// Default Constructor. Sets Skill information. Prepares secondary skills.
        /// </summary>
        public MultipleFireBall() {
            // The three sub-fireballs are templates; each FireSkill on them launches a clone.
            fb1 = new Fireball();
            fb2 = new Fireball();
            fb3 = new Fireball();

            //'invisible' skill firer
            GetSkillImage().Radius = .01f;
            fb1.GetSkillImage().Radius = MULTIFIREBALL_RADIUS;
            fb2.GetSkillImage().Radius = MULTIFIREBALL_RADIUS;
            fb2.GetSkillImage().Radius = MULTIFIREBALL_RADIUS;

            SetBaseDamage(0);
            fb1.SetBaseDamage(MULTIFIREBALL_DAMAGE);
            fb2.SetBaseDamage(MULTIFIREBALL_DAMAGE);
            fb3.SetBaseDamage(MULTIFIREBALL_DAMAGE);

            //'invisible' skill firer
            GetExplosionRadius().Radius = 0;
            fb1.GetExplosionRadius().Radius = MULTIFREBALL_EXPLOSION;
            fb2.GetExplosionRadius().Radius = MULTIFREBALL_EXPLOSION;
            fb3.GetExplosionRadius().Radius = MULTIFREBALL_EXPLOSION;

            SetName(MULTI_FB_NAME);
            fb1.SetName(MULTI_FB_NAME);
            fb2.SetName(MULTI_FB_NAME);
            fb3.SetName(MULTI_FB_NAME);

            ticksSinceFire = 0;
            requiredTP = REQ_TP;
            explodeColor = Microsoft.Xna.Framework.Color.OrangeRed;
        }

        /// <summary>
        /// Fires multiple fireballs. Stores current paramaters to fire a second fireball after some time passes. then is called to fire a 3rd fireball after some time passes.
        /// </summary>
        /// <param name="initPower"></param>
        /// <param name="initAngle"></param>
        /// <param name="initLocation"></param>
        public override void FireSkill(float initPower, float initAngle, Microsoft.Xna.Framework.Vector2 initLocation) {
            XNACS1Lib.XNACS1Base.PlayACue("multiplefireball");
            fb1.FireSkill(initPower, initAngle, initLocation);
            // The firer is launched far off-screen so it keeps ticking UpdateSkill without being
            // seen or hitting anything.
            base.FireSkill(initPower, initAngle, new Microsoft.Xna.Framework.Vector2(-1000, -1000)); // 'server'/base firer. Keeps all current fireballs incrementing ticks. Ticks OOB + not shot
            // Registering the firer in the skill list drives UpdateSkill, which releases the
            // delayed fireballs.
            AddToSkillList(); // This needs to be here so that the fireballs are independent from one another.
            //Disables 'fireer' until all fireballs are consumed.
            ShouldTravel = false;
            GetSkillImage().RemoveFromAutoDrawSet(); // Remove the invisible fireball that we used to fire.
            //Firer travels with fireballs
            GetSkillImage().Center = Center;
            //Make sure sub-fireballs don't clash with new firing.
            fb2.Disappear();
            fb3.Disappear();

            //Store the firing paramaters for the delayed fireballs.
            currentPower = initPower;
            currentAngle = initAngle;
            currentLoaction = initLocation;
            // Resetting the counter restarts the timing, so fireballs two and three fire 15 and 30
            // ticks after this call.
            ticksSinceFire = 0;
        }

        /// <summary>
        /// Fires the second and third fireball at required delays.
        /// </summary>
        public override void UpdateSkill() {
            // Uses exact-equality checks, so each delayed shot fires once per firing while the
            // counter passes it.
            ticksSinceFire++;
            if (ticksSinceFire == FB1_RELASE) {
                fb2.FireSkill(currentPower, currentAngle + ANGLE_DEVIATION, currentLoaction); // Added new angled fireball.
            }
            if (ticksSinceFire == FB2_RELASE) {
                fb3.FireSkill(currentPower, currentAngle - ANGLE_DEVIATION, currentLoaction); // Added new angled fireball.
                // After the third shot the firer has no work left, so it leaves the skill list.
                RemoveFromSkillList(); // Remove 'fireer' fireball I used to trigger other fireballs.
            }
        }

        /// <summary>
        /// Returns that this skill has delay fireballs.
        /// </summary>
        /// <returns></returns>
        public override bool GetDelay() {
            // Always true for this skill.
            return FIREBALL_DELAY;
        }
    }//class MultipleFireBall
}
