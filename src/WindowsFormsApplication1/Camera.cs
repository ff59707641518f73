/*
 * A first-person camera that turns keys and right-button drags into yaw (xrot) and pitch (yrot),
 * then moves the eye along the rotated direction. It rebuilds the view matrix on each Update,
 * while the projection stays fixed from construction.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsFormsApplication1 {
    class Camera {
        private Matrix viewMatrix;
        private Matrix projectionMatrix;
        private float rotspeed = 0.3f;
        private float moveSpeed = 40;
        private Vector3 up;
        public Vector3 eye;
        private float xrot = 0;
        private float yrot = 0;
        private Vector3 focus;
        private MouseState ms = new MouseState();
        private MouseState pms = new MouseState();


        /**
         * Construct a new camera 
         */
        public Camera(Vector3 camEye, Vector3 camFocus, Vector3 camUp) {
            
            up = camUp;
            eye = camEye; 
            focus = camFocus;  

            // Derives yaw and pitch from the starting look direction; eye (0,0,10) looking at the
            // origin gives dir (0,0,-10), so both are 0, matching CamRotation's default -Z facing.
            Vector3 dir = focus - eye;
            xrot = (float)Math.Atan2(-dir.X, -dir.Z);
            yrot = (float)Math.Atan2(dir.Y, Math.Sqrt(dir.X * dir.X + dir.Z * dir.Z));

            float aspectRatio = 4f / 3f;

            viewMatrix = Matrix.CreateLookAt(eye, focus, up);

            // Uses a 45-degree field of view, a fixed 4:3 aspect, a near plane of 1 and a far
            // plane of 10000.
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, aspectRatio, 1, 10000);
        }

        /**
         * Return the current view matrix.
         */
        public Matrix ViewMatrix {
            get {
                return viewMatrix;
            }
        }

        /**
         * Return the current projection matrix.
         */
        public Matrix ProjectionMatrix {
            get {
                return projectionMatrix;
            }
        }

        // controls der cam
        public void Update() {
            // Key vectors are in camera space and add up, so W plus D gives (1,0,-1) and opposite
            // keys cancel.
            Vector3 vel = new Vector3(0, 0, 0);

            KeyboardState ks = Keyboard.GetState();

            //foreawams
            if (ks.IsKeyDown(Keys.Up) || ks.IsKeyDown(Keys.W)) {
                vel += new Vector3(0, 0, -1);
            }

            //back
            if (ks.IsKeyDown(Keys.Down) || ks.IsKeyDown(Keys.S)) {
                vel += new Vector3(0, 0, 1);
            }

            //right
            if (ks.IsKeyDown(Keys.Right) || ks.IsKeyDown(Keys.D)) {
                vel += new Vector3(1, 0, 0);
            }

            //left
            if (ks.IsKeyDown(Keys.Left) || ks.IsKeyDown(Keys.A)) {
                vel += new Vector3(-1, 0, 0);
            }

            //down
            if (ks.IsKeyDown(Keys.E)) {
                vel += new Vector3(0, -1, 0);
            }

            //up
            if (ks.IsKeyDown(Keys.Space)) {
                vel += new Vector3(0, 1, 0);
            }

            //center
            if (ks.IsKeyDown(Keys.H)) {
                focus = new Vector3(0, 0, 0);
            }

            if (ks.IsKeyDown(Keys.LeftShift)) {
                moveSpeed = 300;
            } else {
                moveSpeed = 40;
            }

            // Puts the eye at the origin; CamRotation then recomputes focus from this eye and the
            // current angles.
            if (ks.IsKeyDown(Keys.H)) {
                eye = new Vector3(0, 0, 0);
                up = new Vector3(0, 1, 0);
            }

            ms = Mouse.GetState();

            // Rotates only while the right button is held and the state changed. Because pms is
            // stored every frame, a new drag starts without a jump. Dragging 100 pixels right
            // gives xrot -= 0.3 * 100 * 0.01 = 0.3 radians.
            if (ms.RightButton == ButtonState.Pressed && ms != pms) {
                
                float dx = ms.X - pms.X;
                float dy = ms.Y - pms.Y;

                yrot -= rotspeed * dy * 0.01f;
                xrot -= rotspeed * dx * 0.01f;
            }

            pms = ms;

            // After the 0.01 scale and moveSpeed, one held key moves the eye 0.4 units per Update,
            // or 3 with Left Shift.
            CamMovement(vel * 0.01f);

            System.Console.WriteLine("Eye:" + eye);
            System.Console.WriteLine("Focus:" + focus);
            System.Console.WriteLine("Up:" + up);
        }

        // camera movement
        private void CamMovement(Vector3 direction) {
            // Applies pitch about X before yaw about Y, so forward motion follows the view,
            // including up and down.
            Matrix transMatrix = Matrix.CreateRotationX(yrot) * Matrix.CreateRotationY(xrot);

            Vector3 facingDir = Vector3.Transform(direction, transMatrix);

            eye += moveSpeed * facingDir; // achtag von den richtigen seiten aus

            CamRotation();
        }

        // camera rotation
        private void CamRotation() {
            Matrix transMatrix = Matrix.CreateRotationX(yrot) * Matrix.CreateRotationY(xrot);
            Vector3 focusVec = new Vector3(0, 0, -1);

            Vector3 rotatedFocus = Vector3.Transform(focusVec, transMatrix);

            // Focus stays one unit ahead of the eye, and up is rotated by the same matrix so it
            // stays perpendicular to the view.
            focus = eye + rotatedFocus;

            Vector3 upVec = new Vector3(0, 1, 0);
            Vector3 vecUp = Vector3.Transform(upVec, transMatrix);

            viewMatrix = Matrix.CreateLookAt(eye, focus, vecUp);
        }
    }
}
