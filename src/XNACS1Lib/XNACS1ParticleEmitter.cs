using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNACS1Lib
{
    /// <summary>
    /// A primitive that sends out particles from its center. Each particle flies off in a straight
    /// line and shrinks to nothing over its life; the emitter steps them with its animation, so
    /// they stand still while the world is paused.
    /// </summary>
    public abstract class XNACS1ParticleEmitter : XNACS1Primitive
    {
        private const int kParticleLife = 20;   // ticks
        private const float kSpeedScale = 0.25f;

        private class Particle
        {
            public Vector2 Center, Velocity;
            public int Age;
        }

        private static Random sm_Random = new Random();
        private List<Particle> m_Particles = new List<Particle>();
        private int m_ParticlesPerUpdate;
        private float m_VelocityRandomness;
        private bool m_FadeOut;
        private int m_EmitUpdatesLeft;

        /// <summary>Size of a new particle; it shrinks to 0 over the particle's life.</summary>
        public int InitialSize { get; set; }
        /// <summary>The particles' tint.</summary>
        public Color DefaultColor { get; set; }

        internal XNACS1ParticleEmitter(Vector2 center, int particlesPerUpdate, float velocityRandomness,
            string texture, Color tint, float initialSize, bool fadeOut)
            : base(PrimitiveType.PrimitiveCircle, BlendState.AlphaBlend, center, new Vector2(1, 1), texture)
        {
            m_ParticlesPerUpdate = particlesPerUpdate;
            m_VelocityRandomness = velocityRandomness;
            DefaultColor = tint;
            InitialSize = (int)initialSize;
            m_FadeOut = fadeOut;
            m_IsAnimated = true;
        }

        /// <summary>Emits particlesPerUpdate particles on each of the next updates.</summary>
        protected void Emit(int updates)
        {
            m_EmitUpdatesLeft = updates;
        }

        public override void UpdateAnimation()
        {
            for (int i = m_Particles.Count - 1; i >= 0; i--)
            {
                Particle p = m_Particles[i];
                p.Center += p.Velocity;
                if (++p.Age >= kParticleLife)
                    m_Particles.RemoveAt(i);
            }
            if (m_EmitUpdatesLeft > 0)
            {
                m_EmitUpdatesLeft--;
                for (int i = 0; i < m_ParticlesPerUpdate; i++)
                {
                    Vector2 v = new Vector2((float)sm_Random.NextDouble() * 2 - 1, (float)sm_Random.NextDouble() * 2 - 1);
                    m_Particles.Add(new Particle { Center = Center, Velocity = v * m_VelocityRandomness * kSpeedScale });
                }
            }
        }

        protected override void DrawPrimitive()
        {
            foreach (Particle p in m_Particles)
            {
                float left = 1f - (float)p.Age / kParticleLife;
                Color tint = m_FadeOut ? DefaultColor * left : DefaultColor;
                sm_DrawHelper.DrawCircle(p.Center, InitialSize * left / 2, null, 0, tint, m_Texture);
            }
        }

        /// <summary>
        /// Bursts particles out in all directions from its center each time it is told to explode.
        /// </summary>
        public class ExplodeEmitter : XNACS1ParticleEmitter
        {
            public ExplodeEmitter(Vector2 center, int particlesPerUpdate, float velocityRandomness,
                string texture, Color tint, float initialSize, bool fadeOut)
                : base(center, particlesPerUpdate, velocityRandomness, texture, tint, initialSize, fadeOut)
            {
            }

            /// <summary>Emits for the given number of updates.</summary>
            public void Explode(int updates)
            {
                Emit(updates);
            }
        }
    }
}
