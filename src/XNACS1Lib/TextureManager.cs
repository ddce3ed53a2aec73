/*
 * Loads textures by name from the content's Textures folder, each at most once, for the draw
 * helper's shapes, sprite frames and background.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace XNACS1Lib
{
    internal class TextureManager : ResourceTable
    {
        private ContentManager m_ContentManager;
        private List<Texture2D> m_Textures = new List<Texture2D>();

        override protected string FolderName { get { return "Textures"; } }
        override protected string ResourceFileExtension { get { return ".xnb"; } }

        public TextureManager(ContentManager manager)
        {
            m_ContentManager = manager;
        }

        /// <summary>The named texture, or null when it has no resource file.</summary>
        public Texture2D FindTexture(string name)
        {
            // A name with no file is checked on disk once; after that it gives null straight away.
            return FindOrLoad(m_ContentManager, m_Textures, name);
        }
    }
}
