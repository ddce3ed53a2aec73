/*
 * Fires four water streams that share damage, radius, texture and name. This object and ws1 launch
 * at once with amplitude 20. ws2 and ws3 stay hidden and launch with amplitude 30 fifteen updates
 * later, from the same stored power, angle and location. ws1 and ws3 have oscillation toggled, so
 * each pair differs from its partner. FireSkill must come before UpdateSkill, since it resets the
 * tick counter the delayed release depends on.
 */
using MibeVia._Game._Arcanian;
using MibeVia._Game._GameUtility;
using MibeVia._Game._MapObjects;
using MibeVia._Game._Skills._Fire;
using MibeVia._Utility;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;

namespace MibeVia._Game._Skills._Water
{
    class UltimateWaterStream : WaterStream
    {
        private const float UWS_RADIUS = 3.0f;
        private const float UWS_DAMAGE = 50f;
        private const string UWS_TEXTURE = "Skills/waterultimate";
        private const string UWS_NAME = "Ultimate Water Stream";

        private const int REQ_TP = 0;

        private const float UWS_SET1_AMPLITUDE = 20f;
        private const float UWS_SET1_DECAY = 0.015f;
        private const float UWS_SET2_AMPLITUDE = 30f;
        private const float UWS_SET2_DECAY = 0.015f;

        private const float UWS_EXPLOSION_RADIUS = 10f;
        
        /// <summary>
        /// Compared against the int tick counter; 15 is exact in float, so the equality holds on
        /// one update only.
        /// </summary>
        private const float SET2_RELASE = 15f;

        WaterStream ws1;
        WaterStream ws2;
        WaterStream ws3;
        /// <summary>
        /// Counts UpdateSkill calls since the last FireSkill.
        /// </summary>
        int ticksSinceFIre;
        /// <summary>
        /// Launch values saved so ws2 and ws3 can be fired later with the same aim.
        /// </summary>
        float currentPower;
        float currentAngle;
        Vector2 currentLocation;


        // -----------------------------------------------------------------

        public UltimateWaterStream()
        {
            ws1 = new WaterStream();
            ws2 = new WaterStream();
            ws3 = new WaterStream();

            SetBaseDamage(UWS_DAMAGE);
            ws1.SetBaseDamage(UWS_DAMAGE);
            ws2.SetBaseDamage(UWS_DAMAGE);
            ws3.SetBaseDamage(UWS_DAMAGE);

            GetSkillImage().Radius = UWS_RADIUS;
            ws1.GetSkillImage().Radius = UWS_RADIUS;
            ws2.GetSkillImage().Radius = UWS_RADIUS;
            ws3.GetSkillImage().Radius = UWS_RADIUS;

            GetSkillImage().Texture = UWS_TEXTURE;
            ws1.GetSkillImage().Texture = UWS_TEXTURE;
            ws2.GetSkillImage().Texture = UWS_TEXTURE;
            ws3.GetSkillImage().Texture = UWS_TEXTURE;

            SetName(UWS_NAME);
            ws1.SetName(UWS_NAME);
            ws2.SetName(UWS_NAME);
            ws3.SetName(UWS_NAME);

            SetMaxAmplitude(UWS_SET1_AMPLITUDE);
            ws1.SetMaxAmplitude(UWS_SET1_AMPLITUDE);
            ws2.SetMaxAmplitude(UWS_SET2_AMPLITUDE);
            ws3.SetMaxAmplitude(UWS_SET2_AMPLITUDE);

            SetAmplitudalDecay(UWS_SET1_DECAY);
            ws1.SetAmplitudalDecay(UWS_SET1_DECAY);
            ws2.SetAmplitudalDecay(UWS_SET1_DECAY);
            ws3.SetAmplitudalDecay(UWS_SET1_DECAY);

            ws1.ToggleOscillation();
            ws3.ToggleOscillation();

            // Only this object's explosion radius is enlarged; the three inner streams keep
            // theirs.
            GetExplosionRadius().Radius = UWS_EXPLOSION_RADIUS;

            requiredTP = REQ_TP;

            explodeColor = Color.LightBlue;
        }
        // -------------------------------------------------------------------

        public override void FireSkill(float initPower, float initAngle, Vector2 initLocation)
        {

            XNACS1Base.PlayACue("waterultimate");
            base.FireSkill(initPower, initAngle, initLocation);
            ws1.FireSkill(initPower, initAngle, initLocation);
            // Hides the delayed pair until the release tick.
            ws2.Disappear();
            ws3.Disappear();

            currentPower = initPower;
            currentAngle = initAngle;
            currentLocation = initLocation;

            ticksSinceFIre = 0;
        }
        public override void UpdateSkill()
        {

            base.UpdateSkill();

            ticksSinceFIre++;
            // Fires ws2 and ws3 on the 15th update after FireSkill. The counter keeps rising
            // afterward, so they fire again only after another FireSkill resets it.
            if (ticksSinceFIre == SET2_RELASE)
            {
                ws2.FireSkill(currentPower, currentAngle, currentLocation);
                ws3.FireSkill(currentPower, currentAngle, currentLocation);
            }
        }
        

    }
}
