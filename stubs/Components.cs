// Stand-in for the engine's value types and built-in components, not the engine: plain data with no
// physics and no rendering.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
    }

    // There are no clips: Play only records the state's name.
    public class Animator : Component
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5f;
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        /// <summary>
        /// Velocity is only stored and never moves the position, unlike Unity, whose physics step
        /// applies it.
        /// </summary>
        public Vector2 velocity;
    }

    public class ConstantForce2D : Component
    {
        /// <summary>
        /// Torque is only stored and never turns the body, unlike Unity's ConstantForce2D.
        /// </summary>
        public float torque;
    }

    public class Collider2D : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1f, 1f, 1f);
    }
}
