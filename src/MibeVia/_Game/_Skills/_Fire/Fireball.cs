using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace MibeVia._Game._Skills._Fire {
    /// <summary>
    /// Fireball skill.
    /// </summary>
    class Fireball : Skill {
        /// <summary>
        /// Each update shrinks the radius by 0.2% of itself, so the fireball decays geometrically.
        /// For example, 3 becomes 2.994 after one update.
        /// </summary>
        private const float RADIUS_DECAY_RATE = .002f;
        private const float FIREBALL_RADIUS = 3f; // Square size fireball (diameter)
        private const float FIREBALL_DAMAGE = 15f;
        private const float FIREBALL_EXPLOSION = 20f; // Square size explosion (radius)
        private const string FIREBALL_TEXTURE = "Skills/fireball";
        private const string FIREBALL_NAME = "Fireball";

        /// <summary>
        /// Default constructor. SE contains setting up the skill image, setting skill damagevalue, setting name, and setting explosion radius
        /// </summary>
        public Fireball() {
            GetSkillImage().Color = Color.Red;
            GetSkillImage().Radius = FIREBALL_RADIUS;
            SetSkillImageTexture(FIREBALL_TEXTURE);
            SetBaseDamage(FIREBALL_DAMAGE);
            GetExplosionRadius().Radius = FIREBALL_EXPLOSION;
            SetName(FIREBALL_NAME);
            explodeColor = Color.OrangeRed;
        }// Fireball

        /// <summary>
        /// Method actually moves fireball image and checks for collisions them determines whether to explode or persist.
        /// </summary>
        public override void UpdateSkill() {
            UpdateEmitter();
            // The emitter and shrink happen before the base update, which moves the fireball and
            // checks for collisions.
            GetSkillImage().Radius -= RADIUS_DECAY_RATE * GetSkillImage().Radius;
            // Multiplicative decay with a positive rate never goes below zero; the clamp only
            // guards the property.
            if (GetSkillImage().Radius < 0f) {
                GetSkillImage().Radius = 0f;
            } 
            base.UpdateSkill();
        }// UpdateSkill

        /// <summary>
        /// Method to fire skill returing a copy of this skill for the calling player to tack.
        /// </summary>
        /// <param name="initPower"></param>
        /// <param name="initAngle"></param>
        /// <param name="initLocation"></param>
        public override void FireSkill(float initPower, float initAngle, Vector2 initLocation) {
            XNACS1Base.PlayACue("fireball");
            // A clone is fired so that this instance stays as a reusable template. The clone's
            // radius is reset because the template may have shrunk.
            Fireball theClone = (Fireball)CopySkill();
            theClone.GetSkillImage().Radius = FIREBALL_RADIUS;
            // Calls the four-argument base overload with the clone as the skill to track.
            theClone.FireSkill(initPower, initAngle, initLocation, theClone);
        }// FireSkill

        /// <summary>
        /// Deeply clones current object for firing.
        /// </summary>
        /// <returns></returns>
        public override Skill CopySkill() {
            // Rebuilds from constants rather than copying fields, so any shrink or state on this
            // instance is not carried over.
            Fireball rtnFireball = new Fireball();
            rtnFireball.GetSkillImage().Radius = FIREBALL_RADIUS;
            rtnFireball.SetSkillImageTexture(FIREBALL_TEXTURE);
            rtnFireball.SetBaseDamage(FIREBALL_DAMAGE);
            rtnFireball.SetName(FIREBALL_NAME);
            rtnFireball.GetExplosionRadius().Radius = FIREBALL_EXPLOSION;
            return rtnFireball;
        }
    }//Fireball
}//MibeVia._Game._Skills._Fire
