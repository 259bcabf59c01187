// Stand-in for the Unity engine, not the engine itself: the vector, rotation, colour and maths
// members that src/ calls.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public float magnitude => MathF.Sqrt(x * x + y * y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        internal static Vector3 Inverse(Vector3 v) => new Vector3(1 / v.x, 1 / v.y, 1 / v.z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // Equal when closer than 1e-5, as the engine compares positions.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 v && this == v;

        public override int GetHashCode() => HashCode.Combine(x, y, z);

        /// <summary>
        /// Only x and y are printed, unlike Unity's Vector3, which shows z as well.
        /// </summary>
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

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

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Degrees about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            float d = MathF.PI / 360f;
            float sx = MathF.Sin(x * d), cx = MathF.Cos(x * d);
            float sy = MathF.Sin(y * d), cy = MathF.Cos(y * d);
            float sz = MathF.Sin(z * d), cz = MathF.Cos(z * d);
            return new Quaternion(
                cy * sx * cz + sy * cx * sz,
                sy * cx * cz - cy * sx * sz,
                cy * cx * sz - sy * sx * cz,
                cy * cx * cz + sy * sx * sz);
        }

        public Vector3 eulerAngles
        {
            get
            {
                float sinX = Math.Clamp(2 * (w * x - y * z), -1f, 1f);
                float ax = MathF.Asin(sinX);
                float ay = MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                float az = MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                float r = 180f / MathF.PI;
                return new Vector3(Wrap(ax * r), Wrap(ay * r), Wrap(az * r));
            }
        }

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public static float Log10(float f) => MathF.Log10(f);
    }

    public static class Random
    {
        internal static System.Random source = new System.Random(1);

        // Inclusive of both ends, as the engine's float range is.
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }
}
