using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace XNACS1Lib
{
    public static class EFFECTS
    {
        /// <summary>
        /// Indexed by the TECHNIQUES value cast to int, so these entries must stay in enum order.
        /// An enum member with no name here makes GetTechnique throw IndexOutOfRangeException.
        /// </summary>
        private static string[] techniqueNames = new string[] { "Colored", "Textured", "MultiTextured" };

        public enum TECHNIQUES { COLORED, TEXTURED, MULTITEXTURED };

        public static string GetTechnique(TECHNIQUES technique)
        {
            return techniqueNames[(int)technique];
        }
    }

    /// <summary>
    /// Custom vertex structure for drawing textured quads.
    /// </summary>
    public struct MyVertexPositionNormalTexture : IVertexType
    {
        /// <summary>
        /// Field order must match the byte offsets in VertexElements: Position at 0, Normal at 12
        /// and TexCoord at 24.
        /// </summary>
        public Vector3 Position;
        public Vector3 Normal;
        public Vector2 TexCoord;

        public VertexDeclaration VertexDeclaration
        {
            // A new VertexDeclaration is built on every read.
            get { return new VertexDeclaration(VertexElements); }
        }

        /// <summary>
        /// Eight 4-byte floats give a 32-byte stride. Keep this in step with the fields and the
        /// offsets if either changes.
        /// </summary>
        public static int SizeInBytes = (3 + 3 + 2) * sizeof(float);

        public static VertexElement[] VertexElements = new VertexElement[]
        {
            new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0), 
            new VertexElement(3 * sizeof(float), VertexElementFormat.Vector3, VertexElementUsage.Normal, 0), 
            new VertexElement(6 * sizeof(float), VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0), 
        };
    }

    /// <summary>
    /// Custom vertex structure for drawing Multitextured quads.
    /// </summary>
    public struct VertexPositionNormalMultitextured : IVertexType
    {
        public Vector3 Position;        // model-space position vector
        public Vector3 Normal;          // normal vector in model space
        public Vector2 TexCoord;        // regular tex coordinates
        /// <summary>
        /// Starts at byte 32, after the eight floats of position, normal and texture coordinate.
        /// </summary>
        public Vector4 TexWeights;          // four blending weights normalized to 0..1 range

        public VertexDeclaration VertexDeclaration
        {
            get { return new VertexDeclaration(VertexElements); }
        }

        /// <summary>
        /// Twelve 4-byte floats give a 48-byte stride, matching TexWeights at offset 32 plus its 16
        /// bytes.
        /// </summary>
        public static int SizeInBytes = (3 + 3 + 2 + 4) * sizeof(float);

        public static VertexElement[] VertexElements = new VertexElement[]
        {
            new VertexElement (
                0,                                      // offset of this element from the start of struct      
                VertexElementFormat.Vector3,           // This means the data is in Vector3 format
                VertexElementUsage.Position,           // This means we are describing per vertex position
                0),                                     // zero because just one position per vertex
      
            new VertexElement (
                3 * sizeof(float),                      // offset of this element from the start of struct
                VertexElementFormat.Vector3,           // Again, this is Vector3 format
                VertexElementUsage.Normal,             // We are describing per vertex normal here
                0),                                     // zero because just one normal per vertex
 
            new VertexElement (                                  
                6 * sizeof(float), 
                VertexElementFormat.Vector2,           // This means we are using Vector 2
                VertexElementUsage.TextureCoordinate,  // And that this is for per vertex textures
                0),
            
             new VertexElement (                                   
                8 * sizeof(float),
                VertexElementFormat.Vector4,           // Need a 4 sim weight vector to blend with
                VertexElementUsage.BlendWeight,        // Since we will use these for multiple textures
                0)
        };
    }

}
