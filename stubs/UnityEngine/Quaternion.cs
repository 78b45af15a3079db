// Stand-in for Unity's engine type Quaternion: a rotation, with Euler angles in degrees applied
// in Unity's order (z, then x, then y).
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, y) * Axis(1, x) * Axis(2, z);
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        // A rotation of deg degrees about one axis: 0 = y, 1 = x, 2 = z.
        private static Quaternion Axis(int axis, float deg)
        {
            double half = deg * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            float c = (float)Math.Cos(half);
            if (axis == 0) return new Quaternion(0f, s, 0f, c);
            if (axis == 1) return new Quaternion(s, 0f, 0f, c);
            return new Quaternion(0f, 0f, s, c);
        }

        /// <summary>The Euler angles (degrees, each in 0..360) that Euler turns back into this rotation.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                // Elements of the rotation matrix R = Ry * Rx * Rz.
                double r02 = 2.0 * (x * z + w * y);
                double r22 = 1.0 - 2.0 * (x * x + y * y);
                double r12 = 2.0 * (y * z - w * x);
                double r10 = 2.0 * (x * y + w * z);
                double r11 = 1.0 - 2.0 * (x * x + z * z);
                double r00 = 1.0 - 2.0 * (y * y + z * z);
                double r20 = 2.0 * (x * z - w * y);
                double sx = Math.Max(-1.0, Math.Min(1.0, -r12));
                double ax = Math.Asin(sx), ay, az;
                if (Math.Abs(sx) < 0.9999999)
                {
                    ay = Math.Atan2(r02, r22);
                    az = Math.Atan2(r10, r11);
                }
                else
                {
                    // Looking straight up or down: z is folded into y.
                    ay = Math.Atan2(-r20, r00);
                    az = 0.0;
                }
                return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
            }
        }

        private static float Degrees(double rad)
        {
            double d = rad * 180.0 / Math.PI;
            d %= 360.0;
            if (d < 0) d += 360.0;
            return (float)d;
        }

        /// <summary>The rotation b followed by a.</summary>
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        /// <summary>The point v rotated by q.</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v' = v + 2w(u x v) + 2u x (u x v), with u the vector part of q.
            float tx = 2f * (q.y * v.z - q.z * v.y);
            float ty = 2f * (q.z * v.x - q.x * v.z);
            float tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(
                v.x + q.w * tx + (q.y * tz - q.z * ty),
                v.y + q.w * ty + (q.z * tx - q.x * tz),
                v.z + q.w * tz + (q.x * ty - q.y * tx));
        }
    }
}
