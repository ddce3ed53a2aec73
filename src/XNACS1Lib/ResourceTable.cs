using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Content;

namespace XNACS1Lib
{
    /// <summary>
    /// Names of the resources of one kind found in the content folder. A name is recorded when
    /// its file is first found, so FindResourceIndex gives the order in which resources were
    /// found, and a table that loads each found resource into a list can index that list with it.
    /// </summary>
    internal abstract class ResourceTable
    {
        internal const string ContentFolder = "Content";
        private List<string> m_Names = new List<string>();
        private HashSet<string> m_Missing = new HashSet<string>();

        protected abstract string FolderName { get; }
        protected abstract string ResourceFileExtension { get; }

        /// <summary>
        /// The name to load through the ContentManager, or null when there is no such file.
        /// </summary>
        public string FindResourceFile(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            string resource = Path.Combine(FolderName, name);
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, ContentFolder, resource + ResourceFileExtension)))
                return null;
            if (!m_Names.Contains(name))
                m_Names.Add(name);
            return resource;
        }

        /// <summary>The place of a found name, or -1 for a name never found.</summary>
        public int FindResourceIndex(string name)
        {
            return m_Names.IndexOf(name);
        }

        /// <summary>
        /// Loads a resource on its first use into the list, which so holds them in the order
        /// found; a name with no resource file gives null, and is looked for only once.
        /// </summary>
        protected T FindOrLoad<T>(ContentManager content, List<T> loaded, string name) where T : class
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
                loaded.Add(content.Load<T>(resourceName));
                index = FindResourceIndex(name);
            }
            return loaded[index];
        }
    }
}
