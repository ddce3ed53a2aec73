using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace XNACS1Lib
{
    internal class TextureManager : ResourceTable
    {
        private ContentManager m_ContentManager;
        private List<Texture2D> m_Textures = new List<Texture2D>();
        private HashSet<string> m_Missing = new HashSet<string>();

        override protected string FolderName { get { return "Textures"; } }
        override protected string ResourceFileExtension { get { return ".xnb"; } }

        public TextureManager(ContentManager manager)
        {
            m_ContentManager = manager;
        }

        /// <summary>
        /// Loads a texture on its first use; a name with no resource file gives null, and is
        /// looked for only once.
        /// </summary>
        public Texture2D FindTexture(string name)
        {
            if (name == null || m_Missing.Contains(name))
                return null;
            int index = FindResourceIndex(name);
            if (index < 0)
            {
                string resourceName = FindResourceFile(name);
                if (resourceName == null)
                {
                    m_Missing.Add(name);
                    return null;
                }
                m_Textures.Add(m_ContentManager.Load<Texture2D>(resourceName));
                index = FindResourceIndex(name);
            }
            return m_Textures[index];
        }
    }
}
