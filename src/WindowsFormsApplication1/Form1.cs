/*
 * A Windows Forms editor that places bricks in a 3D view. Form1_Load reads the two models from the
 * program's folder, then creates the device, the effect and the camera. Render needs all of these:
 * it draws every brick in each effect pass and presents the frame. Adding a brick takes its colour
 * and coordinates from the controls. Choosing a brick in the list copies its values into the
 * controls, and later edits to the controls are written back to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using LibLegoRacers;

namespace WindowsFormsApplication1 {
    public enum RenderModes {
        Wait,
        Draw,
    }

    public partial class Form1 : Form {
        internal GraphicsDevice device;
        private BasicEffect effect;
        private Camera camera;
        private GDB block = new GDB();
        internal GDB spiral = new GDB();
        /// <summary>
        /// Kept in step with brickList: each add appends to both, so a list item's index is its
        /// brick's index here.
        /// </summary>
        internal List<Brick> bricks = new List<Brick>();
        private Brick chosen; // the brick chosen in the list
        private bool showing; // true while the controls are set to the chosen brick

        public Form1() {
            InitializeComponent();
            // This fires brick_Changed, which returns because no brick is chosen yet. It also
            // gives addButton_Click a colour to read.
            colourBox.SelectedIndex = 0;
        }

        // Draw while the viewport can be drawn; Wait before the device is made and while the window is minimised.
        public RenderModes RefreshMode {
            get {
                if (device == null || WindowState == FormWindowState.Minimized)
                    return RenderModes.Wait;
                return RenderModes.Draw;
            }
        }

        private void Form1_Load(object sender, EventArgs e) {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // If either model fails to parse, this throws before the device is made, so
            // RefreshMode stays Wait.
            if (!block.LoadFromFile(Path.Combine(folder, "block.gdb")) || !spiral.LoadFromFile(Path.Combine(folder, "spiral.gdb")))
                throw new Exception("The brick models can't be read.");

            PresentationParameters parameters = new PresentationParameters();
            parameters.DeviceWindowHandle = viewport.Handle;
            parameters.BackBufferWidth = viewport.Width;
            parameters.BackBufferHeight = viewport.Height;
            device = new GraphicsDevice(GraphicsAdapter.DefaultAdapter, GraphicsProfile.HiDef, parameters);

            effect = new BasicEffect(device);
            effect.VertexColorEnabled = true;
            effect.EnableDefaultLighting();

            // The camera is placed at (0, 20, 100), looks at the origin, and has +Y as up.
            camera = new Camera(new Vector3(0, 20, 100), new Vector3(0, 0, 0), new Vector3(0, 1, 0));
        }

        public void Render() {
            // The camera, device and effect are null until Form1_Load has run. RefreshMode returns
            // Draw only once device is set.
            camera.Update();
            device.Clear(Color.CornflowerBlue);
            effect.View = camera.ViewMatrix;
            effect.Projection = camera.ProjectionMatrix;

            foreach (EffectPass pass in effect.CurrentTechnique.Passes) {
                pass.Apply();

                foreach (Brick brick in bricks)
                    brick.Draw(device, effect);
            }

            device.Present();
        }

        private void addButton_Click(object sender, EventArgs e) {
            // bricks.Count is the index the new brick is about to take in both lists.
            Brick brick = new Brick(Formules.fromStringToBrickColor((string)colourBox.SelectedItem), (float)numX.Value, (float)numY.Value, (float)numZ.Value, bricks.Count, block, spiral);
            bricks.Add(brick);
            brickList.Items.Add(Describe(brick));
        }

        private void brickList_SelectedIndexChanged(object sender, EventArgs e) {
            // The brick chosen before loses its darker selected shade.
            if (chosen != null) {
                chosen.selected = false;
                chosen.UpdatePositionandColor();
            }

            // SelectedIndex is -1 when the selection is cleared.
            chosen = brickList.SelectedIndex < 0 ? null : bricks[brickList.SelectedIndex];

            if (chosen == null)
                return;

            // Each control set below fires brick_Changed. showing makes those calls return, so the
            // brick is not rewritten halfway, for example with the new x but the old y.
            showing = true;
            // The colour names in the combo box are upper case, so the colour's name is
            // upper-cased to match.
            colourBox.SelectedItem = chosen.kleur.ToString().ToUpper();
            // The coordinates came from these controls, so they lie in the -10000 to 10000 range
            // that Value requires.
            numX.Value = (decimal)chosen.x;
            numY.Value = (decimal)chosen.y;
            numZ.Value = (decimal)chosen.z;
            showing = false;

            chosen.selected = true;
            chosen.UpdatePositionandColor();
        }

        // The colour or a number changed: the chosen brick takes the controls' values.
        private void brick_Changed(object sender, EventArgs e) {
            if (chosen == null || showing)
                return;

            chosen.kleur = Formules.fromStringToBrickColor((string)colourBox.SelectedItem);
            chosen.x = (float)numX.Value;
            chosen.y = (float)numY.Value;
            chosen.z = (float)numZ.Value;
            chosen.UpdatePositionandColor();
            // Replacing the item refreshes its text. SelectedIndex is valid here because chosen is
            // only set from a selection.
            brickList.Items[brickList.SelectedIndex] = Describe(chosen);
        }

        private static string Describe(Brick brick) {
            return brick.id + ": " + brick.kleur + " (" + brick.x + ", " + brick.y + ", " + brick.z + ")";
        }
    }
}
