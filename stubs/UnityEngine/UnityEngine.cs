// Stand-in for the Unity engine, not the engine: only the members the game's scripts call, plus the
// frame loop, scene, input and contacts that a host (the example, the tests) drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public string name;

        // An active clone; fields of its components that pointed at the original point at the clone.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            var twins = new Dictionary<object, object> { [source] = copy };
            foreach (var component in source.components)
            {
                twins[component] = component.Copy();
                copy.components.Add((Component)twins[component]);
            }
            foreach (var twin in copy.components)
            {
                for (var type = twin.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(Members | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(twin) is object value && twins.TryGetValue(value, out var pointed))
                        {
                            field.SetValue(twin, pointed);
                        }
                    }
                }
            }
            return copy;
        }

        /// <summary>
        /// Unity destroys at the end of the frame and also accepts components. Here a GameObject
        /// leaves Scene.Objects at once, and any other Object is ignored.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Scene.Objects.Remove(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        public Transform transform = new Transform();
        public string tag;
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Scene.Objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string method, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Call(method, value);
            }
        }

        public static GameObject Find(string name) => Active().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// Unity throws UnityException for an undefined tag. Here such a tag simply yields an empty
        /// array.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active().Where(g => g.tag == tag).ToArray();
        static IEnumerable<GameObject> Active() => Scene.Objects.Where(g => g.activeSelf);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// A missing method is silently skipped, whereas Unity's SendMessage by default logs an
        /// error when no receiver is found.
        /// </summary>
        internal void Call(string method, params object[] values)
        {
            GetType().GetMethod(method, Members)?.Invoke(this, values);
        }
    }

    // The scene a host lays out and plays: builders by the names Application.LoadLevel takes, and the frame loop.
    public static class Scene
    {
        public static List<GameObject> Objects = new List<GameObject>();
        public static Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static string next;

        public static void Load(string name)
        {
            next = null;
            Objects.Clear();
            Builders[name]();
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Input.NextFrame();
            var behaviours = Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var behaviour in behaviours.Where(b => Live(b) && !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.started && Live(b)))
            {
                behaviour.Call("Update");
            }
            // Bodies only move by their velocity here. Unlike Unity's Rigidbody2D, there is no
            // gravity, no drag and no collision.
            foreach (var body in Objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<Rigidbody2D>()).Where(b => !b.isKinematic))
            {
                body.transform.position += body.velocity * deltaTime;
            }
            if (next != null)
            {
                Load(next);
            }
        }

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeSelf && Objects.Contains(b.gameObject);
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Turns forward (z) to the target, with world up (0, 1, 0).
        public void LookAt(Transform target)
        {
            var forward = target.position - position;
            var pitch = -Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z));
            var yaw = Math.Atan2(forward.x, forward.z);
            rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
        }

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => Vector3.Lerp(a, b, t);
        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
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

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        // Degrees, turning about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var half = angle * Math.PI / 360;
            var scale = (float)(Math.Sin(half) / Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z));
            return new Quaternion { x = axis.x * scale, y = axis.y * scale, z = axis.z * scale, w = (float)Math.Cos(half) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion
            {
                x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z,
            };
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var turned = q * new Quaternion { x = v.x, y = v.y, z = v.z } * new Quaternion { x = -q.x, y = -q.y, z = -q.z, w = q.w };
            return new Vector3(turned.x, turned.y, turned.z);
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>
        /// Unity's float Range can return max. Here NextDouble is below 1, so max is never
        /// returned.
        /// </summary>
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    public enum KeyCode
    {
        Escape,
        Space,
        R,
        Mouse0,
        Mouse1,
    }

    // Keys and mouse buttons the host presses and releases; a press is "down" in the next frame only.
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static void Press(KeyCode key)
        {
            held.Add(key);
            pressed.Add(key);
        }

        public static void Release(KeyCode key) => held.Remove(key);

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void LoadLevel(string name) => Scene.next = name;
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        // This stand-in has no developer console to clear.
        public static void ClearDeveloperConsole() { }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        bool kinematic;

        public bool isKinematic
        {
            get => kinematic;
            set
            {
                kinematic = value;
                velocity = value ? new Vector2(0, 0) : velocity;
            }
        }

        // One fixed step of 0.02 s on a mass of 1.
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
        /// <summary>
        /// Unity applies MovePosition during the next physics step; here the position changes
        /// immediately.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = position;
    }

    public class Collider2D : Behaviour { }

    public class PolygonCollider2D : Collider2D { }

    public class SpriteRenderer : Behaviour { }

    // There is no sound device: playing only marks the source.
    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
