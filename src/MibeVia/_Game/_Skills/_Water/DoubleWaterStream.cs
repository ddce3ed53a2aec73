/*
 * Builds a two-stream water skill. The object itself is one WaterStream, and ws1 is a second one
 * with the same settings but the opposite oscillation flag, so their sideways offsets from the
 * shared flight path are mirror images. FireSkill launches both with the same power, angle and
 * start point. CopySkill duplicates the pair.
 */
using System;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using MibeVia._Game;
using MibeVia._Core;

namespace MibeVia._Game._Skills
{
    namespace _Water
    {
        /// <summary>
        /// Double Water Stream is a water skill that fires a second stream oscillating opposite to the first.
        /// </summary>
        /// Requirements: have enough TP to initiate the skill.
        class DoubleWaterStream : WaterStream
        {
            #region Attributes
            private const int REQ_TP = 60;
            private const float DWS_RADIUS = 3.0f;
            private const float DWS_DAMAGE = 30.0f;
            private const string DWS_TEXTURE = "Skills/waterball";
            private const string DWS_NAME = "Double Water Stream";
            private const float DWS_EXPLOSION_RADIUS = 10.0f;
            private const float DWS_AMPLITUDE = 15.0f;
            private const float DWS_DECAY = 0.025f;
            #endregion
            #region Data Members
            /// <summary>
            /// Second stream, whose sine flag is the inverse of this object's, so at the same
            /// update count its offset is the negative of this one's.
            /// </summary>
            WaterStream ws1;
            #endregion
            #region Methods
            public DoubleWaterStream()
                : base()
            {
                ws1 = new WaterStream();
                SetBaseDamage(DWS_DAMAGE);
                ws1.SetBaseDamage(DWS_DAMAGE);
                GetSkillImage().Radius = DWS_RADIUS;
                ws1.GetSkillImage().Radius = DWS_RADIUS;
                GetSkillImage().Texture = DWS_TEXTURE;
                ws1.GetSkillImage().Texture = DWS_TEXTURE;
                SetName(DWS_NAME);
                ws1.SetName(DWS_NAME);
                SetMaxAmplitude(DWS_AMPLITUDE);
                ws1.SetMaxAmplitude(DWS_AMPLITUDE);
                SetAmplitudalDecay(DWS_DECAY);
                ws1.SetAmplitudalDecay(DWS_DECAY);
                // Only ws1 is toggled, so this object keeps the default negated-sine branch while
                // ws1 uses plain sine; that difference makes the two streams swing opposite ways.
                ws1.ToggleOscillation();
                GetExplosionRadius().Radius = DWS_EXPLOSION_RADIUS;
                requiredTP = REQ_TP;
                explodeColor = Color.LightBlue;
            }
            public override Skill CopySkill()
            {
                DoubleWaterStream newDWS = new DoubleWaterStream();
                newDWS.SetBaseDamage(DWS_DAMAGE);
                newDWS.GetSkillImage().Radius = DWS_RADIUS;
                newDWS.GetSkillImage().Texture = DWS_TEXTURE;
                newDWS.SetName(DWS_NAME);
                newDWS.SetMaxAmplitude(DWS_AMPLITUDE);
                newDWS.SetAmplitudalDecay(DWS_DECAY);
                newDWS.explodeColor = explodeColor;
                // ws1.CopySkill copies the sine flag, so the copy's second stream stays flipped;
                // it replaces the ws1 that the constructor call above already built and toggled.
                newDWS.ws1 = (WaterStream)ws1.CopySkill();
                return newDWS;
            }
            public override void FireSkill(float initPower, float initAngle, Vector2 initLocation)
            {
                // Each stream's own FireSkill also plays the "waterstream" cue, so one fire plays
                // this cue plus two of those.
                XNACS1Base.PlayACue("doublewaterstream");
                base.FireSkill(initPower, initAngle, initLocation);
                ws1.FireSkill(initPower, initAngle, initLocation);
            }
            #endregion
        }
    }
}
