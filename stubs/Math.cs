// Stand-in for the math types of the Unity engine (UnityEngine): vectors, rotations, Mathf, Random
// and Bounds, with only the members that the game's scripts and its start use.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public Vector2 normalized => ((Vector3)this).normalized;

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => Vector3.Format(x, y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0f) { }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        internal static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        internal static string Format(params float[] values) =>
            "(" + string.Join(", ", Array.ConvertAll(values, v => v.ToString("0.00", CultureInfo.InvariantCulture))) + ")";

        public override string ToString() => Format(x, y, z);
    }

    public struct Quaternion
    {
        internal float x, y, z, w;

        private Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        /// <summary>Degrees about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, new Vector3(0f, 1f, 0f)) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, Vector3.forward);

        internal static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            float half = degrees * MathF.PI / 360f;
            Vector3 a = axis.normalized * MathF.Sin(half);
            return new Quaternion(a.x, a.y, a.z, MathF.Cos(half));
        }

        /// <summary>The rotation that turns forward (+z) toward the direction.</summary>
        internal static Quaternion Toward(Vector3 direction)
        {
            Vector3 to = direction.normalized;
            float dot = Vector3.Dot(Vector3.forward, to);
            if (dot < -0.9999f)
                return AngleAxis(180f, new Vector3(0f, 1f, 0f));
            Vector3 axis = Vector3.Cross(Vector3.forward, to);
            float norm = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z + (1f + dot) * (1f + dot));
            return new Quaternion(axis.x / norm, axis.y / norm, axis.z / norm, (1f + dot) / norm);
        }

        /// <summary>The angles that Euler takes, each in degrees from 0 to 360.</summary>
        public Vector3 eulerAngles => new Vector3(
            Degrees(MathF.Asin(Math.Clamp(2f * (w * x - y * z), -1f, 1f))),
            Degrees(MathF.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y))),
            Degrees(MathF.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z))));

        private static float Degrees(float radians) => (radians * 180f / MathF.PI % 360f + 360f) % 360f;

        internal Quaternion Inverse => new Quaternion(-x, -y, -z, w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2f;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Bounds
    {
        public Vector3 min, max;

        internal Bounds(Vector3 center, Vector3 extents) { min = center - extents; max = center + extents; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        /// <summary>Halves round to the even whole number.</summary>
        public static float Round(float f) => MathF.Round(f, MidpointRounding.ToEven);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }

        /// <summary>Both ends can come out.</summary>
        public static float Range(float min, float max) => min + (max - min) * random.Next((1 << 24) + 1) / (1 << 24);

        /// <summary>max is left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
