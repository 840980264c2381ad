// Stand-in for the Unity engine: vectors, rotations about the vertical axis, and physics over a flat ground at y = 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 down => new Vector3(0f, -1f, 0f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        private static Quaternion Yaw(float degrees) => new Quaternion { eulerAngles = new Vector3(0f, (degrees % 360f + 360f) % 360f, 0f) };

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            return Yaw((float)(Math.Atan2(forward.x, forward.z) * 180.0 / Math.PI));
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float delta = ((to.eulerAngles.y - from.eulerAngles.y) % 360f + 540f) % 360f - 180f;
            return Yaw(from.eulerAngles.y + Math.Clamp(delta, -maxDegreesDelta, maxDegreesDelta));
        }
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // The mode and mass are ignored: force is added straight to velocity, as an impulse on
            // a body of mass 1.
            velocity += force;
        }

        public void MovePosition(Vector3 position)
        {
            this.position = position;
        }
    }

    public static class Physics
    {
        private const float Gravity = 9.81f;
        private const float RestingHeight = 1f;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            // Only the ground plane at y = 0 can be hit, not colliders as in Unity.
            return direction.y < 0f && origin.y >= 0f && origin.y <= -direction.y * maxDistance;
        }

        internal static void Simulate(IEnumerable<Rigidbody> bodies)
        {
            foreach (var body in bodies)
            {
                // No colliders are used: gravity pulls each body down and the ground holds it at y
                // 1. Horizontal velocity is never damped.
                body.velocity.y -= Gravity * Time.fixedDeltaTime;
                var position = body.position + body.velocity * Time.fixedDeltaTime;
                if (position.y <= RestingHeight)
                {
                    position.y = RestingHeight;
                    body.velocity.y = 0f;
                }
                body.position = position;
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
