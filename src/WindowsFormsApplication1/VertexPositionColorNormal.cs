#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace WindowsFormsApplication1 {
    /// <summary>
    /// Field order must match VertexElements: Position at 0 (12 bytes), packed Color at 12 (4
    /// bytes), Normal at 16. The stride is 28 bytes.
    /// </summary>
    public struct VertexPositionColorNormal : IVertexType {  // Stores a vertex with only position, color, and normal attributes
        public Vector3 Position; // The position of the vertex
        public Color Color; // The color of the vertex
        public Vector3 Normal; // The surface info at the vertex, used heavily for lighting

        public VertexPositionColorNormal(Vector3 position, Color color, Vector3 normal) {
            Position = position;
            Color = color;
            this.Normal = normal;
        }

        // VertexDeclaration
        public static VertexElement[] VertexElements = 
        {
            // The position has three elements, the first is a float
            new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
            // The format of the color is Color (the XNA Content Pipeline
            // provides methods to convert the color to a packed integer)
            new VertexElement(3 * sizeof(float), VertexElementFormat.Color,
                VertexElementUsage.Color, 0),
            // The format of the normal is Vector3 since three parameters are required for normals
            new VertexElement(16, VertexElementFormat.Vector3, 
                VertexElementUsage.Normal, 0)
        };
        // Optimized VertexDeclaration for this vertex type
        public readonly static VertexDeclaration VertexDeclaration = new VertexDeclaration(VertexElements);

        /// <summary>
        /// XNA reads this declaration to know the layout of buffers built from this struct.
        /// </summary>
        VertexDeclaration IVertexType.VertexDeclaration {
            get { return VertexDeclaration; }
        }
    }
}
