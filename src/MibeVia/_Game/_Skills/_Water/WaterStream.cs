/*
 * Models a projectile whose drawn image weaves across its flight path. Skill supplies the
 * underlying motion through Center and the velocity, and UpdateSkill bends that velocity with
 * gravity and wind. It then places the image at Center plus a decaying sinusoidal offset
 * perpendicular to the travel direction, and moves the explosion area with the image. FireSkill
 * resets the phase and amplitude, so it needs to run before a shot's updates.
 */
using System;
using Microsoft.Xna.Framework;
using XNACS1Lib;
using MibeVia._Game;
using MibeVia._Core;
using MibeVia._Game._GameUtility;

namespace MibeVia._Game._Skills
{
    namespace _Water
    {
        /// <summary>
        /// Water Stream is a water skill whose shot travels as a wave of water.
        /// </summary>
        class WaterStream : Skill
        {
            #region Attributes
            private const float WATERSTREAM_RADIUS = 3.0f;
            private const float WATERSTREAM_DAMAGE = 30.0f;
            private const string WATERSTREAM_TEXTURE = "Skills/waterball";
            private const string WATERSTREAM_NAME = "Water Stream";
            private const float WATERSTREAM_EXPLOSION = 10.0f;
            private const float WATERSTREAM_AMPLITUDE = 20.0f;
            private const float WATERSTREAM_DECAY = 0.015f;
            #endregion
            #region Data Members
            /// <summary>
            /// Helper circle that is removed from drawing; it only turns the velocity direction
            /// into a perpendicular direction for the offset.
            /// </summary>
            XNACS1Circle angle;
            bool sine;
            /// <summary>
            /// Number of full wave cycles over distanceScale updates; with period 2 and
            /// distanceScale 70, the offset repeats every 35 updates.
            /// </summary>
            float period;
            float frequencyScale;
            float amplitude;
            float distanceScale;
            int currentUpdate;
            float amplitudalDecay;
            #endregion
            #region Methods
            public WaterStream()
            {
                SetBaseDamage(WATERSTREAM_DAMAGE);
                GetSkillImage().Radius = WATERSTREAM_RADIUS;
                GetSkillImage().Texture = WATERSTREAM_TEXTURE;
                SetName(WATERSTREAM_NAME);
                GetExplosionRadius().Radius = WATERSTREAM_EXPLOSION;
                angle = new XNACS1Circle(Center, 0.1f);
                angle.RemoveFromAutoDrawSet();
                period = 2.0f;
                SetMaxAmplitude(WATERSTREAM_AMPLITUDE);
                SetAmplitudalDecay(WATERSTREAM_DECAY);
                distanceScale = 70.0f;
                currentUpdate = 0;
                ComputeFrequencyScale();
                explodeColor = Color.LightBlue;
            }
            public override Skill CopySkill()
            {
                WaterStream newWS = new WaterStream();
                newWS.SetBaseDamage(WATERSTREAM_DAMAGE);
                newWS.GetSkillImage().Radius = WATERSTREAM_RADIUS;
                newWS.GetSkillImage().Texture = WATERSTREAM_TEXTURE;
                newWS.SetName(WATERSTREAM_NAME);
                newWS.GetExplosionRadius().Radius = WATERSTREAM_EXPLOSION;
                newWS.angle = new XNACS1Circle(Center, 0.1f);
                newWS.angle.RemoveFromAutoDrawSet();
                newWS.period = period;
                newWS.SetMaxAmplitude(WATERSTREAM_AMPLITUDE);
                newWS.SetAmplitudalDecay(WATERSTREAM_DECAY);
                newWS.distanceScale = distanceScale;
                newWS.currentUpdate = currentUpdate;
                newWS.ComputeFrequencyScale();
                newWS.explodeColor = Color.LightBlue;
                // Copies the oscillation flag so a flipped stream stays flipped, while amplitude
                // and decay come from the constants rather than from this instance.
                newWS.sine = sine;

                return newWS;
            }

            //Fire Skill Override
            public override void FireSkill(float initPower, float initAngle, Vector2 initLocation)
            {
                XNACS1Base.PlayACue("waterstream");
                base.FireSkill(initPower, initAngle, initLocation);
                GetSkillImage().Center = Center;
                currentUpdate = 0;
                // Each shot restarts at phase 0, where the sine is 0, so the image begins on the
                // flight path, with amplitude WATERSTREAM_AMPLITUDE (20).
                amplitude = WATERSTREAM_AMPLITUDE;
            }

            //Update Skill Override
            public override void UpdateSkill()
            {
                CheckShotBounds();   // make sure arrow is not out of bound
                VelocityY = Gravity.CalcVeloCurrentState(VelocityY);
                VelocityX = Wind.CalcVelo(VelocityX);
                angle.Center = Center;
                angle.FrontDirection = VelocityDirection;
                // Turning the direction by 90 degrees makes angle.FrontDirection perpendicular to
                // travel, so the wave swings sideways rather than forward and back.
                angle.RotateAngle += 90;
                GetSkillImage().Center = Center;
                if (sine)
                {
                    // Multiplying Vector2(v, v) by the direction equals v times the direction, so
                    // the image sits v units to one side of Center.
                    GetSkillImage().Center += new Vector2(GetSinValue(currentUpdate), GetSinValue(currentUpdate)) * angle.FrontDirection;
                }
                else
                {
                    GetSkillImage().Center += new Vector2(GetCosValue(currentUpdate), GetCosValue(currentUpdate)) * angle.FrontDirection;
                }
                // Geometric decay: at the default 0.015 each update keeps 98.5% of the amplitude,
                // so over one 35-update cycle 20 falls to about 11.8.
                amplitude -= amplitude * amplitudalDecay;
                currentUpdate++;
                // The explosion area follows the displaced image, not Center, so hits are judged
                // where the water is drawn.
                GetExplosionRadius().Center = GetSkillImage().Center;
            }

            public void SetMaxAmplitude(float incAmplitude)
            {
                amplitude = incAmplitude;
            }

            public void SetAmplitudalDecay(float incDecay)
            {
                amplitudalDecay = incDecay;
            }

            public void ToggleOscillation()
            {
                if (sine)
                {
                    sine = false;
                }
                else
                {
                    sine = true;
                }
            }
            private void ComputeFrequencyScale()
            {
                // Radians advanced per update; with the defaults, 2 * 2π / 70 ≈ 0.18.
                frequencyScale = (period * 2 * (float)(Math.PI)) / distanceScale;
            }   
            private float GetSinValue(int x)
            {
                return amplitude * (float)(Math.Sin(x * frequencyScale));
            }
            private float GetCosValue(int x)
            {
                // This is the negated sine rather than a cosine, so both branches start at 0 and
                // the two oscillation modes are exact mirror images.
                return -GetSinValue(x);
            }
            #endregion
        }
    }
}
