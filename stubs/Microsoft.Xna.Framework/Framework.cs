// Stand-in for XNA 4.0's maths (Microsoft.Xna.Framework), which can't be had here: only the types and members
// the program calls, under XNA's names, done for real (XNA's row vectors and right-handed matrices).
using System;

namespace Microsoft.Xna.Framework {
    public static class MathHelper {
        public const float PiOver4 = (float)(Math.PI / 4);
    }

    public struct Vector3 {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z) {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3 operator *(float scale, Vector3 v) {
            return new Vector3(scale * v.X, scale * v.Y, scale * v.Z);
        }

        public static Vector3 operator *(Vector3 v, float scale) {
            return scale * v;
        }

        public static Vector3 Transform(Vector3 v, Matrix m) {
            return new Vector3(v.X * m[0, 0] + v.Y * m[1, 0] + v.Z * m[2, 0] + m[3, 0],
                               v.X * m[0, 1] + v.Y * m[1, 1] + v.Z * m[2, 1] + m[3, 1],
                               v.X * m[0, 2] + v.Y * m[1, 2] + v.Z * m[2, 2] + m[3, 2]);
        }

        public override string ToString() {
            return "{X:" + X + " Y:" + Y + " Z:" + Z + "}";
        }
    }

    public struct Matrix {
        private float[] m; // row by row; null is the zero matrix, as XNA's default(Matrix) is

        private Matrix(params float[] values) {
            m = values;
        }

        internal float this[int row, int column] {
            get { return m == null ? 0 : m[row * 4 + column]; }
        }

        public static Matrix operator *(Matrix a, Matrix b) {
            float[] result = new float[16];
            for (int i = 0; i < 16; i++)
                for (int k = 0; k < 4; k++)
                    result[i] += a[i / 4, k] * b[k, i % 4];
            return new Matrix(result);
        }

        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector) {
            Vector3 z = Normalize(cameraPosition - cameraTarget);
            Vector3 x = Normalize(Cross(cameraUpVector, z));
            Vector3 y = Cross(z, x);
            return new Matrix(x.X, y.X, z.X, 0, x.Y, y.Y, z.Y, 0, x.Z, y.Z, z.Z, 0,
                              -Dot(x, cameraPosition), -Dot(y, cameraPosition), -Dot(z, cameraPosition), 1);
        }

        /// <summary>
        /// No argument is checked in this stub, unlike XNA, which throws for a field of view
        /// outside 0 to π or for near and far distances that are not positive with near below far.
        /// </summary>
        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance) {
            float yScale = 1 / (float)Math.Tan(fieldOfView / 2);
            float depth = farPlaneDistance / (nearPlaneDistance - farPlaneDistance);
            return new Matrix(yScale / aspectRatio, 0, 0, 0, 0, yScale, 0, 0, 0, 0, depth, -1, 0, 0, depth * nearPlaneDistance, 0);
        }

        public static Matrix CreateRotationX(float radians) {
            float c = (float)Math.Cos(radians), s = (float)Math.Sin(radians);
            return new Matrix(1, 0, 0, 0, 0, c, s, 0, 0, -s, c, 0, 0, 0, 0, 1);
        }

        public static Matrix CreateRotationY(float radians) {
            float c = (float)Math.Cos(radians), s = (float)Math.Sin(radians);
            return new Matrix(c, 0, -s, 0, 0, 1, 0, 0, s, 0, c, 0, 0, 0, 0, 1);
        }

        private static float Dot(Vector3 a, Vector3 b) {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        private static Vector3 Cross(Vector3 a, Vector3 b) {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        private static Vector3 Normalize(Vector3 v) {
            return (1 / (float)Math.Sqrt(Dot(v, v))) * v;
        }
    }

    public struct Color {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        /// <summary>
        /// Each component is cast to byte in this stub, so 256 wraps to 0 and -1 to 255, unlike
        /// XNA, which clamps components to 0–255.
        /// </summary>
        public Color(int r, int g, int b) {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = 255;
        }

        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color Yellow { get { return new Color(255, 255, 0); } }
        public static Color Green { get { return new Color(0, 128, 0); } }
        public static Color Blue { get { return new Color(0, 0, 255); } }
        public static Color CornflowerBlue { get { return new Color(100, 149, 237); } }
    }
}
