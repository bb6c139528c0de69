// Stand-in for the game engine: the vectors, rotations and colours the scripts use.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A 2D vector; it widens to a Vector3 with z 0.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 right => new Vector2(1, 0);

        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static Vector2 operator *(float d, Vector2 a) => a * d;

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    /// <summary>
    /// A 3D vector.
    /// </summary>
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

        public static Vector3 right => new Vector3(1, 0, 0);

        float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        /// Steps from current toward target by at most maxDistanceDelta.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = (target - current).magnitude;
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    /// <summary>
    /// A rotation about the z axis, the one axis a 2D scene turns about; x and y angles are left aside.
    /// </summary>
    public struct Quaternion
    {
        float angle;

        public static Quaternion identity => new Quaternion();

        /// <summary>
        /// Each angle in 0..360.
        /// </summary>
        public Vector3 eulerAngles => new Vector3(0, 0, (angle % 360 + 360) % 360);

        public static Quaternion Euler(Vector3 euler) => new Quaternion { angle = euler.z };

        public static Vector3 operator *(Quaternion rotation, Vector3 v)
        {
            float sin = MathF.Sin(rotation.angle * MathF.PI / 180);
            float cos = MathF.Cos(rotation.angle * MathF.PI / 180);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }

        /// <summary>
        /// Turns from toward to the short way, by at most maxDegreesDelta.
        /// </summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float turn = ((to.angle - from.angle) % 360 + 540) % 360 - 180;
            return Math.Abs(turn) <= maxDegreesDelta ? to : new Quaternion { angle = from.angle + Math.Sign(turn) * maxDegreesDelta };
        }
    }

    /// <summary>
    /// A colour with red, green, blue and alpha in 0..1.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public static Color white => new Color(1, 1, 1);
    }
}
