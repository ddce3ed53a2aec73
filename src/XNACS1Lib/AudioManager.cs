using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace XNACS1Lib
{
    internal class AudioManager : ResourceTable
    {
        private ContentManager m_ContentManager;
        private List<SoundEffect> m_Sounds = new List<SoundEffect>();
        private SoundEffectInstance m_Background;

        override protected string FolderName { get { return "Audio"; } }
        override protected string ResourceFileExtension { get { return ".xnb"; } }

        public AudioManager(ContentManager manager)
        {
            m_ContentManager = manager;
        }

        /// <summary>Plays a sound once; a name with no file plays nothing.</summary>
        public void PlayCue(string name)
        {
            SoundEffect sound = FindOrLoad(m_ContentManager, m_Sounds, name);
            if (sound != null)
                sound.Play();
        }

        /// <summary>
        /// Stops the background sound and loops the named one at the given volume; null, or a
        /// name with no file, leaves it silent.
        /// </summary>
        public void PlayBackground(string name, float level)
        {
            if (m_Background != null)
            {
                m_Background.Stop();
                m_Background.Dispose();
                m_Background = null;
            }
            SoundEffect sound = FindOrLoad(m_ContentManager, m_Sounds, name);
            if (sound == null)
                return;
            m_Background = sound.CreateInstance();
            m_Background.IsLooped = true;
            m_Background.Volume = Microsoft.Xna.Framework.MathHelper.Clamp(level, 0f, 1f);
            m_Background.Play();
        }
    }
}
