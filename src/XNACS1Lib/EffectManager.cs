/*
 * Loads compiled shader effects from the Effects folder through the XNA ContentManager and hands
 * them back by name. LoadEffect resolves a name through the ResourceTable base and loads it only
 * if a file is found, while FindEffect maps a name to a position in the loaded list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace XNACS1Lib
{
    internal class EffectManager : ResourceTable
    {
        private ContentManager m_ContentManager;
        private List<Effect> m_Effects = null;

        override protected string FolderName { get { return "Effects"; } }
        override protected string ResourceFileExtension { get { return ".xnb"; } }

        public EffectManager(ContentManager manager)
        {
            m_ContentManager = manager;
            m_Effects = new List<Effect>();
        }

        public void LoadEffect(string name)
        {
            string resourceName = FindResourceFile(name);
            if (null != resourceName)
                m_Effects.Add(m_ContentManager.Load<Effect>(resourceName));
        }

        public Effect FindEffect(string name)
        {
            // Reads m_Effects at the index from the base table, so a lookup depends on that index
            // matching the order in which LoadEffect appended effects; a negative index returns
            // null.
            int index = FindResourceIndex(name);
            Effect effect = null;
            if (index >=0)
                effect = m_Effects[index];

            return effect;
        }
    }
}
