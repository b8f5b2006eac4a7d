// A plain stand-in for the Unity engine, which cannot run here: the value types, physics, input,
// sound, rendering and UI pieces that the scripts in src/ call. It is no physics engine or renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public static Vector2 right => new Vector2(1f, 0f);
        public static Vector2 left => new Vector2(-1f, 0f);
        public static Vector2 up => new Vector2(0f, 1f);

        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public enum KeyCode { E, F, S, Space }

    public enum ForceMode2D { Force, Impulse }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);

        /// <summary>
        /// Returns the host's value as is, with no smoothing, unlike Unity's keyboard axes, which
        /// ease towards the pressed value; any other axis gives 0 here.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Horizontal" ? Host.Horizontal : 0f;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// This is the fixed step of 0.02 here; in Unity it is the measured time of the last frame.
        /// </summary>
        public static float deltaTime => Host.Step;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float f, float min, float max) => Math.Clamp(f, min, max);
        public static float Sign(float f) => Math.Sign(f);
        public static float Round(float f) => MathF.Round(f);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine($"Gizmos: wire sphere at ({center.x}, {center.y}) radius {radius}");
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    // Moves by its velocity each frame; forces change the velocity at once (mass 1, no gravity).
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity = velocity + force * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only the distance from the point to each object's centre is compared here, whatever the
        /// collider's size or shape, unlike Unity, which tests the collider's area.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            GameObject.all.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                .Select(g => g.GetComponent<Collider2D>())
                .Where(c => c != null && c.enabled && Distance(c.transform.position, point) <= radius)
                .ToArray();

        static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public class Animator : Component
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) => parameters[name] = true;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class Material : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Material material = new Material { name = "Default" };
    }

    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, path + ".*").Length == 0)
            {
                return null;
            }
            var o = (Object)Activator.CreateInstance(type);
            o.name = path;
            return o;
        }
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute
    {
    }

    public class TextArea : Attribute
    {
        public TextArea(int minLines, int maxLines) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Destroys and rebuilds at once inside the call, where Unity finishes the load in the next
        /// frame.
        /// </summary>
        public static void LoadScene(string name)
        {
            GameObject.all.ToList().ForEach(Object.Destroy);
            GameObject.all.Clear();
            Host.routines.Clear();
            active.name = name;
            Host.Build();
        }
    }
}
