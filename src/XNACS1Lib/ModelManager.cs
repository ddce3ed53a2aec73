using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace XNACS1Lib
{
    class ModelManager : ResourceTable
    {
        //Gets the name of the folder from which models are loaded into the game
        protected override string FolderName
        {
            get { return "Models"; }
        }

        //Sets the resource file extension .xnb so the Content Manager can load the model
        protected override string ResourceFileExtension
        {
            get { return ".xnb"; }
        }
        private ContentManager m_ContentManager;
        private EffectManager m_EffectManager;
        private List<Model> m_Models;

        //Constructor
        public ModelManager(ContentManager manager, EffectManager effectManager)
        {
            m_ContentManager = manager;
            m_EffectManager = effectManager;
            m_Models = new List<Model>();
        }

        //Loads the model object into the game by first finding it's file and setting the effect
        //to use custom shaders. It is then added to the list
        public void LoadModel(XNACS1ModelObject modelObject)
        {
            // If no file is found, nothing is loaded and nothing is added to m_Models.
            string foundFileName = FindResourceFile(modelObject.Model);
            if (foundFileName != null)
            {
                Model model = m_ContentManager.Load<Model>(foundFileName);
                // The shared "Effects" shader is loaded on first use and found on later calls.
                Effect effect = m_EffectManager.FindEffect("Effects");
                if (effect == null)
                {
                    m_EffectManager.LoadEffect("Effects");
                    effect = m_EffectManager.FindEffect("Effects");
                }
                //Set the models effect to our own custom shader
                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (ModelMeshPart part in mesh.MeshParts)
                    {
                        // Each mesh part gets its own clone, so parameters set on one part do not
                        // change any other part.
                        part.Effect = effect.Clone();
                    }
                }
                // FindModel expects a model's position in this list to equal the index
                // FindResourceIndex returns for its name.
                m_Models.Add(model);
            }
        }

        //Returns the found model by it's name
        public Model FindModel(string name)
        {
            int modelIndex = FindResourceIndex(name);
            Model model = null;
            // A negative index means the name is unknown, and null is returned.
            if (modelIndex >= 0)
                model = m_Models[modelIndex];
            return model;
        }
    }
}
