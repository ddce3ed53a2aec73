/*
 * Defines a water projectile skill. The constructor sets the projectile radius, explosion radius,
 * texture, base damage, name and light-blue explosion color through the Skill base. FireSkill
 * plays the stream sound and restores the radius before the base launch. CopySkill builds a fresh
 * instance with the same settings.
 */
using System;
using MibeVia._Global;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace MibeVia._Game._Skills._Water
{
    class SingleStream: Skill
    {
        private const float SS_RADIUS = 3f;
        private const float SS_DAMAGE = 30f;
        private const float SS_EXPLOSION = 10f;

        private const string SS_NAME = "Single Stream";
        private const string SS_TEXTURE = "Skills/waterball";

        public SingleStream()
        {
            GetSkillImage().Radius = SS_RADIUS;
            GetExplosionRadius().Radius = SS_EXPLOSION;

            SetSkillImageTexture(SS_TEXTURE);

            SetBaseDamage(SS_DAMAGE);
            SetName(SS_NAME);

            explodeColor = Color.LightBlue;
        }

        public override void FireSkill(float initPower, float initAngle, Vector2 initLocation)
        {
            XNACS1Base.PlayACue("waterstream");
            // Restores the radius on every fire, so each shot starts at SS_RADIUS (3) whatever
            // size the image was given earlier.
            GetSkillImage().Radius = SS_RADIUS;
            base.FireSkill(initPower, initAngle, initLocation);
        }

        public override Skill CopySkill()
        {
            // The constructor already applies every value set below, so the copy ends up with
            // identical settings either way.
            SingleStream newSkill = new SingleStream();

            newSkill.GetSkillImage().Radius = SS_RADIUS;
            newSkill.GetExplosionRadius().Radius = SS_EXPLOSION;

            newSkill.SetSkillImageTexture(SS_TEXTURE);

            newSkill.SetBaseDamage(SS_DAMAGE);
            newSkill.SetName(SS_NAME);

            newSkill.explodeColor = Color.LightBlue;

            return newSkill;
        }
    }
}
