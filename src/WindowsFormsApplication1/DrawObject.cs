/*
 * Turns a loaded GDB model into a drawable mesh. The constructor flattens the triangles into an
 * index list once. UpdatePositionandColor rebuilds the vertex array, offset by the position and
 * painted one colour, and Draw passes both arrays to the device as a triangle list.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using LibLegoRacers;
#endregion

namespace WindowsFormsApplication1 {
    public class DrawObject {
        private GDB model;
        private VertexPositionColorNormal[] vertices;
        private int[] indices; // three a triangle, as the model's triangles are

        public DrawObject(GDB _model, Brick.BrickColor kleur, float x, float y, float z) {
            model = _model;
            indices = new int[model.Triangles.Length * 3];

            for (int i = 0; i < model.Triangles.Length; i++) {
                indices[i * 3] = model.Triangles[i].v1;
                indices[i * 3 + 1] = model.Triangles[i].v2;
                indices[i * 3 + 2] = model.Triangles[i].v3;
            }

            UpdatePositionandColor(new Vector3(x, y, z), Formules.fromBrickColorToXnaColor(kleur), false);
        }

        // Moves the model's vertices to the position, in the colour; a selected brick is drawn in a darker shade to stand out.
        public void UpdatePositionandColor(Vector3 position, Color color, bool selected) {
            if (selected)
                color = new Color(color.R / 2, color.G / 2, color.B / 2);

            vertices = new VertexPositionColorNormal[model.Vertices.Length];

            for (int i = 0; i < vertices.Length; i++) {
                GDB.vertex v = model.Vertices[i];
                vertices[i] = new VertexPositionColorNormal(position + new Vector3(v.x, v.y, v.z), color, new Vector3(v.nx, v.ny, v.nz));
            }
        }

        public void Draw(GraphicsDevice g) {
            // The primitive count is the index count divided by three, e.g. 12 indices give 4
            // triangles. The whole vertex array is passed because an index may point anywhere in
            // it.
            g.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertices, 0, vertices.Length, indices, 0, indices.Length / 3);
        }
    }
}
