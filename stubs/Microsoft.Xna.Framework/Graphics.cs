// Stand-in for XNA 4.0's graphics (Microsoft.Xna.Framework.Graphics), which can't be had here: a renderer isn't rebuilt.
// It draws nothing; the device keeps what its last draw call was handed, so a test can see what is sent.
using System;

namespace Microsoft.Xna.Framework.Graphics {
    public enum GraphicsProfile {
        Reach,
        HiDef,
    }

    public enum PrimitiveType {
        TriangleList,
    }

    public enum VertexElementFormat {
        Vector3,
        Color,
    }

    public enum VertexElementUsage {
        Position,
        Color,
        Normal,
    }

    public interface IVertexType {
        VertexDeclaration VertexDeclaration { get; }
    }

    public struct VertexElement {
        public VertexElement(int offset, VertexElementFormat elementFormat, VertexElementUsage elementUsage, int usageIndex) {
        }
    }

    public class VertexDeclaration {
        public VertexDeclaration(params VertexElement[] elements) {
        }
    }

    public class GraphicsAdapter {
        public static readonly GraphicsAdapter DefaultAdapter = new GraphicsAdapter();
    }

    public class PresentationParameters {
        public IntPtr DeviceWindowHandle { get; set; }
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
    }

    public class GraphicsDevice {
        public Array LastVertices;
        public int[] LastIndices;
        public int LastPrimitiveCount;

        public GraphicsDevice(GraphicsAdapter adapter, GraphicsProfile graphicsProfile, PresentationParameters presentationParameters) {
            PresentationParameters = presentationParameters;
        }

        public PresentationParameters PresentationParameters { get; private set; }

        public void Clear(Color color) {
        }

        /// <summary>
        /// The primitive type, vertexOffset, numVertices and indexOffset are ignored here. XNA uses
        /// them to choose which vertices and indices are drawn.
        /// </summary>
        public void DrawUserIndexedPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int numVertices, int[] indexData, int indexOffset, int primitiveCount) where T : struct, IVertexType {
            LastVertices = vertexData;
            LastIndices = indexData;
            LastPrimitiveCount = primitiveCount;
        }

        public void Present() {
        }
    }

    public class EffectPass {
        public void Apply() {
        }
    }

    public class EffectTechnique {
        public EffectPass[] Passes = { new EffectPass() };
    }

    public class BasicEffect {
        public BasicEffect(GraphicsDevice device) {
        }

        public EffectTechnique CurrentTechnique { get; } = new EffectTechnique();
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public bool VertexColorEnabled { get; set; }

        public void EnableDefaultLighting() {
        }
    }
}
