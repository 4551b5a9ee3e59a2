// Stand-in for the Unity engine, not Unity: vectors, rotations and random numbers.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public static readonly Vector2 zero = new(0, 0), up = new(0, 1), down = new(0, -1), right = new(1, 0), left = new(-1, 0);
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude == 0 ? zero : this * (1 / magnitude);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        /// <summary>
        /// Compares exactly, while Unity's Vector2 equality allows a tiny tolerance.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);

        public override string ToString() => $"({x:0.##}, {y:0.##})";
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

        public void Normalize()
        {
            var length = MathF.Sqrt(x * x + y * y + z * z);
            this = length == 0 ? this : this * (1 / length);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    }

    /// <summary>
    /// Holds only Euler angles, while Unity's Quaternion stores four components and derives
    /// eulerAngles from them.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new(x, y, z) };
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Random
    {
        static System.Random generator = new();

        public static void InitState(int seed) => generator = new(seed);

        public static int Range(int min, int max) => generator.Next(min, max);
    }
}
