// Stand-in for XNA 4.0's input (Microsoft.Xna.Framework.Input), which can't be had here: the devices' state is read
// from Windows Forms, the keys held from the program's own key messages and the pointer from Control's state.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input {
    // XNA's key values are the Windows virtual key codes that the key messages carry.
    public enum Keys {
        Space = 32,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
        A = 65,
        D = 68,
        E = 69,
        H = 72,
        S = 83,
        W = 87,
        LeftShift = 160,
    }

    public enum ButtonState {
        Released,
        Pressed,
    }

    public struct KeyboardState {
        private Keys[] held;

        public KeyboardState(params Keys[] keys) {
            held = keys;
        }

        public bool IsKeyDown(Keys key) {
            return held != null && held.Contains(key);
        }
    }

    public static class Keyboard {
        private const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, VK_SHIFT = 0x10;
        private static readonly HashSet<Keys> held = new HashSet<Keys>();

        static Keyboard() {
            Application.AddMessageFilter(new KeyFilter());
        }

        public static KeyboardState GetState() {
            return new KeyboardState(held.ToArray());
        }

        // The stand-in's own: sets the keys held, for a test.
        public static void SetKeysHeld(params Keys[] keys) {
            held.Clear();
            held.UnionWith(keys);
        }

        private class KeyFilter : IMessageFilter {
            public bool PreFilterMessage(ref Message m) {
                Keys key = (int)m.WParam == VK_SHIFT ? Keys.LeftShift : (Keys)(int)m.WParam;
                if (m.Msg == WM_KEYDOWN)
                    held.Add(key);
                else if (m.Msg == WM_KEYUP)
                    held.Remove(key);
                return false;
            }
        }
    }

    public struct MouseState {
        public int X;
        public int Y;
        public ButtonState RightButton;

        public static bool operator ==(MouseState a, MouseState b) {
            return a.X == b.X && a.Y == b.Y && a.RightButton == b.RightButton;
        }

        public static bool operator !=(MouseState a, MouseState b) {
            return !(a == b);
        }

        public override bool Equals(object obj) {
            return obj is MouseState && this == (MouseState)obj;
        }

        public override int GetHashCode() {
            return X ^ (Y << 16) ^ (int)RightButton;
        }
    }

    public static class Mouse {
        // The pointer in the active window's client area, as XNA's is in the game window's.
        public static MouseState GetState() {
            Point position = Control.MousePosition;
            if (Form.ActiveForm != null)
                position = Form.ActiveForm.PointToClient(position);
            bool right = (Control.MouseButtons & MouseButtons.Right) != 0;
            return new MouseState() { X = position.X, Y = position.Y, RightButton = right ? ButtonState.Pressed : ButtonState.Released };
        }
    }
}
