// Stand-in for the Unity engine (UnityEngine): value types, components and static services the
// game's scripts call, each keeping the state the host shows and logging what a player would see.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return FormattableString.Invariant($"({x:0.###}, {y:0.###}, {z:0.###})"); }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This identity is a value with no fields, unlike Unity's, which is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Bounds
    {
        public Vector3 min, max;

        internal bool Contains(Vector2 point) { return point.x > min.x && point.x < max.x && point.y > min.y && point.y < max.y; }
    }

    public enum KeyCode { Escape }

    public class Sprite : Object { }

    public class Collision { }

    /// <summary>A renderer covers its object's position plus or minus half its scale.</summary>
    public class Renderer : Component
    {
        public Bounds bounds { get { return Covers(transform); } }

        internal static Bounds Covers(Transform t)
        {
            var half = new Vector3(Math.Abs(t.localScale.x), Math.Abs(t.localScale.y), Math.Abs(t.localScale.z)) * 0.5f;
            return new Bounds { min = t.position - half, max = t.position + half };
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public int sortingOrder { get; set; }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Emit("sound: " + name);
        }

        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Emit("particles: " + name);
        }

        public void Stop() { isPlaying = false; }
    }

    /// <summary>The host gives the pointer in world units, so screen and world points agree.</summary>
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>With a zero direction: the first enabled 2D collider under origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D
            {
                collider = Engine.objects.Select(o => o.GetComponent<Collider2D>())
                    .FirstOrDefault(c => c != null && c.enabled && Renderer.Covers(c.transform).Contains(origin))
            };
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.Pointer; } }

        public static bool GetKey(KeyCode key) { return Engine.Keys.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return Engine.KeysDown.Contains(key); }

        /// <summary>
        /// Only button 0 can ever read as pressed, whereas Unity also reports the other mouse
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.MouseDown; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Application
    {
        /// <summary>
        /// A fixed id, where Unity returns the identifier the app was built with.
        /// </summary>
        public static string identifier { get { return "com.example.fishtank"; } }
        public static int loadedLevel { get { return Engine.level; } }

        public static void LoadLevel(int index) { Engine.pendingLoad = index; }

        public static void OpenURL(string url) { Engine.Emit("url: " + url); }

        /// <summary>
        /// Only logs a quit event, where Unity closes a built player.
        /// </summary>
        public static void Quit() { Engine.Emit("quit"); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key) { return Engine.prefs.TryGetValue(key, out var value) ? value : 0; }

        public static void SetInt(string key, int value) { Engine.prefs[key] = value; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

        public static int Range(int min, int max) { return min < max ? random.Next(min, max) : min; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Emit("print: " + message); }
    }
}
