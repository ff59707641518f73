/*
 * Drives the brick, camera, colour helpers and main form through their public members and checks
 * what reaches the graphics device by reading its last vertices, indices and primitive count. Held
 * keys are process-wide, so the camera test clears them in a finally block. The form tests pump
 * Application.DoEvents after Show before reading the form's state.
 */
using LibLegoRacers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Application = System.Windows.Forms.Application;
using WindowsFormsApplication1;
using Xunit;

namespace Tests {
    public class AppTests {
        [Fact]
        public void BrickDrawsModelAtItsPositionInItsColour() {
            GDB model = new GDB();
            // Vertex 0 sits at x = 1 with a normal of y = 1, so after the brick's offset of (10,
            // 20, 30) it is expected at (11, 20, 30) with normal (0, 1, 0).
            model.Vertices = new[] { new GDB.vertex() { x = 1, ny = 1 }, new GDB.vertex() { y = 1 }, new GDB.vertex() { z = 1 } };
            model.Triangles = new[] { new GDB.triangle() { v1 = 0, v2 = 2, v3 = 1 } };
            Brick brick = new Brick(Brick.BrickColor.Red, 10, 20, 30, 1, model, model);
            GraphicsDevice device = new GraphicsDevice(GraphicsAdapter.DefaultAdapter, GraphicsProfile.HiDef, new PresentationParameters());

            brick.Draw(device, null);
            VertexPositionColorNormal[] drawn = (VertexPositionColorNormal[])device.LastVertices;
            Assert.Equal(new Vector3(11, 20, 30), drawn[0].Position);
            Assert.Equal(new Vector3(0, 1, 0), drawn[0].Normal);
            Assert.Equal(Color.Red, drawn[0].Color);
            Assert.Equal(new[] { 0, 2, 1 }, device.LastIndices);
            Assert.Equal(1, device.LastPrimitiveCount);

            // The new y and the selection are applied through UpdatePositionandColor before
            // drawing, so vertex 2, at z = 1, is then expected at (10, 0, 31) and no longer red.
            brick.y = 0;
            brick.selected = true;
            brick.UpdatePositionandColor();
            brick.Draw(device, null);
            drawn = (VertexPositionColorNormal[])device.LastVertices;
            Assert.Equal(new Vector3(10, 0, 31), drawn[2].Position);
            Assert.NotEqual(Color.Red, drawn[2].Color);
        }

        [Fact]
        public void CameraFliesWithTheKeys() {
            Camera camera = new Camera(new Vector3(0, 0, 100), new Vector3(0, 0, 0), new Vector3(0, 1, 0));
            try {
                Keyboard.SetKeysHeld(Keys.W);
                camera.Update();
                // The distance moved towards the target in one update with W held is the baseline
                // for the next step.
                float walked = 100 - camera.eye.Z;
                Assert.True(walked > 0);

                // With Shift also held, the second step, which is the drop in Z beyond the first,
                // must be longer than the first.
                Keyboard.SetKeysHeld(Keys.W, Keys.LeftShift);
                camera.Update();
                Assert.True(100 - walked - camera.eye.Z > walked);

                // H leaves the eye at (0, 0, 0), the point passed as the camera's second argument.
                Keyboard.SetKeysHeld(Keys.H);
                camera.Update();
                Assert.Equal(new Vector3(0, 0, 0), camera.eye);
            } finally {
                Keyboard.SetKeysHeld();
            }
        }

        [Fact]
        public void FormulesColourRulesAndHex() {
            Assert.Equal(42, Formules.fromHexStringtoInt("2A"));
            Assert.Equal("2A", Formules.fromInttoHexString(42));
            // The four colour names map to consecutive bytes 42 to 45.
            Assert.Equal(new byte[] { 42, 43, 44, 45 }, new[] { Formules.fromColortoByte("RED"), Formules.fromColortoByte("YELLOW"), Formules.fromColortoByte("BLUE"), Formules.fromColortoByte("GREEN") });
            Assert.Equal(Color.Green, Formules.fromBrickColorToXnaColor(Brick.BrickColor.Green));
            // None maps to white, and an unknown name such as PINK below becomes BrickColor.White.
            Assert.Equal(Color.White, Formules.fromBrickColorToXnaColor(Brick.BrickColor.None));
            Assert.Equal(Brick.BrickColor.Yellow, Formules.fromStringToBrickColor("YELLOW"));
            Assert.Equal(Brick.BrickColor.White, Formules.fromStringToBrickColor("PINK"));
        }

        [Fact]
        public void FormOpensAndRendersAFrame() {
            using (Form1 form = new Form1()) {
                // The form reports Wait before it is shown and Draw after Show and one DoEvents
                // pass.
                Assert.Equal(RenderModes.Wait, form.RefreshMode);
                form.Show();
                Application.DoEvents();
                Assert.Equal(RenderModes.Draw, form.RefreshMode);
                form.Render();
            }
        }

        [Fact]
        public void FormAddsChoosesAndMovesBricks() {
            using (Form1 form = new Form1()) {
                form.Show();
                Application.DoEvents();
                // Choosing RED and a Y of 10 before clicking Add gives one list entry, whose first
                // drawn vertex is red and sits 10 above the spiral model's first vertex.
                form.colourBox.SelectedItem = "RED";
                form.numY.Value = 10;
                form.addButton.PerformClick();
                Assert.Equal(1, form.brickList.Items.Count);
                form.Render();
                VertexPositionColorNormal[] drawn = (VertexPositionColorNormal[])form.device.LastVertices;
                Assert.Equal(Color.Red, drawn[0].Color);
                Assert.Equal(form.spiral.Vertices[0].y + 10, drawn[0].Position.Y);

                // Once the entry is selected, changing numY moves that brick to 30, marks it
                // selected, rewrites its list text and keeps the selection at index 0.
                form.brickList.SelectedIndex = 0;
                form.numY.Value = 30;
                form.Render();
                drawn = (VertexPositionColorNormal[])form.device.LastVertices;
                Assert.Equal(form.spiral.Vertices[0].y + 30, drawn[0].Position.Y);
                Assert.True(form.bricks[0].selected);
                Assert.Equal("0: Red (0, 30, 0)", form.brickList.Items[0]);
                Assert.Equal(0, form.brickList.SelectedIndex);
            }
        }
    }
}
