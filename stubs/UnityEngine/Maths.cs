// Stand-in for Unity's vector, quaternion and colour maths (left-handed, y up, angles in degrees).
using System;

namespace UnityEngine
{
    /// <summary>
    /// This Vector2 has no operators and no conversion to or from Vector3, which Unity's has.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        /// <summary>
        /// The indexer is read-only, and any index other than 0 or 1 gives z, where Unity's can be
        /// set and throws for an invalid index.
        /// </summary>
        internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

        public Vector3 normalized
        {
            get
            {
                float length = Distance(this, zero);
                return length > 1e-5f ? this * (1 / length) : zero;
            }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        internal Quaternion Inverse => new Quaternion(-x, -y, -z, w);

        static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float h = angle * MathF.PI / 360;
            Vector3 v = axis * MathF.Sin(h);
            return new Quaternion(v.x, v.y, v.z, MathF.Cos(h));
        }

        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
                return new Vector3(Degrees(MathF.Asin(-f.y)), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
            }
        }

        static float Degrees(float radians) => (radians * 180 / MathF.PI % 360 + 360) % 360;

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.Inverse;
            return new Vector3(r.x, r.y, r.z);
        }
    }

    /// <summary>
    /// There is no alpha channel here; Unity's Color also has a, which its three-argument
    /// constructor sets to 1.
    /// </summary>
    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static void RGBToHSV(Color rgb, out float H, out float S, out float V)
        {
            V = MathF.Max(rgb.r, MathF.Max(rgb.g, rgb.b));
            float range = V - MathF.Min(rgb.r, MathF.Min(rgb.g, rgb.b));
            S = V == 0 ? 0 : range / V;
            H = range == 0 ? 0
                : V == rgb.r ? (rgb.g - rgb.b) / range
                : V == rgb.g ? 2 + (rgb.b - rgb.r) / range
                : 4 + (rgb.r - rgb.g) / range;
            H = (H / 6 + 1) % 1;
        }

        public static Color HSVToRGB(float H, float S, float V)
        {
            float Channel(float n)
            {
                float k = (n + H * 6) % 6;
                return V - V * S * MathF.Max(0, MathF.Min(k, MathF.Min(4 - k, 1)));
            }
            return new Color(Channel(5), Channel(3), Channel(1));
        }

        public override string ToString() => $"RGB({r:F3}, {g:F3}, {b:F3})";
    }
}
