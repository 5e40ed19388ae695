// Stand-in for the Unity engine, which can't run here. It holds only the members the scripts call
// and the engine behaviour they rely on: Awake, Start and Update, coroutines, Resources and
// PlayerPrefs. Host is the side the engine itself plays; the example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        // As in Unity, a destroyed object counts as false.
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        // Takes a GameObject out of the running scene, and its coroutines with it; its awoken behaviours get OnDestroy.
        public static void Destroy(Object o)
        {
            // Destroy takes effect at once here, where Unity defers it to the end of the frame. A
            // destroyed component here only turns false and stays on its object, still updated,
            // where Unity would remove it.
            o.destroyed = true;
            if (o is GameObject go && Host.scene.Remove(go)) foreach (var b in go.components.OfType<MonoBehaviour>().Where(m => m.awake)) b.Call("OnDestroy");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour) behaviour.Wake();
            return component;
        }

        // The first activation wakes the behaviours added while the object was inactive.
        public void SetActive(bool value)
        {
            activeSelf = value;
            // Activation only calls Awake. This stub has no OnEnable or OnDisable, which Unity
            // calls on every activation change.
            if (value) foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Wake();
        }
    }

    public class MonoBehaviour : Component
    {
        class Routine { public string name; public IEnumerator body; public double resumeAt; }
        readonly List<Routine> routines = new List<Routine>();
        internal bool awake;
        bool started;

        internal void Wake()
        {
            if (!awake) { awake = true; Call("Awake"); }
        }

        internal void RunFrame()
        {
            // A Start declared as IEnumerator only creates its iterator here, and none of its body
            // runs. Unity runs such a Start as a coroutine.
            if (!started) { started = true; Call("Start"); }
            Call("Update");
        }

        internal void ResumeRoutines()
        {
            foreach (var routine in routines.ToList())
                if (routines.Contains(routine) && routine.resumeAt <= Time.now + 1e-6) Step(routine);
        }

        public void StartCoroutine(IEnumerator routine) => Run(null, routine);

        public void StartCoroutine(string methodName, object value) => Run(methodName, (IEnumerator)Call(methodName, value));

        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);

        void Run(string name, IEnumerator body)
        {
            var routine = new Routine { name = name, body = body };
            routines.Add(routine);
            Step(routine);
        }

        void Step(Routine routine)
        {
            if (routine.body.MoveNext())
                routine.resumeAt = Time.now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            else
                routines.Remove(routine);
        }

        internal object Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var args = m?.GetParameters().Length > 0 ? new[] { value } : null;
            return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();

        // One frame: Start where due, Update, then the coroutines whose wait is over.
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            foreach (var behaviour in ActiveBehaviours()) behaviour.RunFrame();
            foreach (var behaviour in ActiveBehaviours()) behaviour.ResumeRoutines();
        }

        static List<MonoBehaviour> ActiveBehaviours() =>
            scene.Where(go => go.activeSelf).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        // Unloads the scene, as a scene change does: each object is destroyed.
        public static void ClearScene()
        {
            foreach (var go in scene.ToList()) Object.Destroy(go);
            // Unity's Time.time keeps counting across scene loads, while here the clock goes back
            // to zero.
            Time.now = 0;
            SceneManagement.SceneManager.loaded.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime;
        internal static double now;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        public System.Numerics.Quaternion rotation = System.Numerics.Quaternion.Identity;

        // Degrees, turned about z, then x, then y, as Unity does.
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            const float toRadians = MathF.PI / 180;
            var turn = System.Numerics.Quaternion.CreateFromYawPitchRoll(eulers.y * toRadians, eulers.x * toRadians, eulers.z * toRadians);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min => center - size * 0.5f;
        public Vector3 max => center + size * 0.5f;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public class Sprite : Object { }

    // Nothing is drawn: a renderer's bounds are a unit box at its object's position.
    public class Renderer : Component
    {
        public Bounds bounds => new Bounds(transform.position, Vector3.one);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public static class Resources
    {
        // One sprite per file in Resources/<path> beside the program, named after the file, in name order.
        public static T[] LoadAll<T>(string path) where T : Object, new() =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).Order(StringComparer.Ordinal)
                .Select(file => new T { name = Path.GetFileNameWithoutExtension(file) }).ToArray();
    }

    // Kept in memory, loaded from PlayerPrefs.txt in the working directory (key=value a line) and written back by Save().
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> values = File.Exists(path)
            ? File.ReadAllLines(path).Where(line => line.Contains('=')).Select(line => line.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value.ToString();
        public static string GetString(string key) => values.GetValueOrDefault(key, "");
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void Save() => File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { public Color color; }
    public class Image : Graphic { public Sprite sprite; }
    public class Text : Graphic { public string text; }
    public class Button : MonoBehaviour { public UnityEvent onClick = new UnityEvent(); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    // The typed events of the toolkit only derive from it.
    public abstract class UnityEvent<T0> { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly List<int> loaded = new List<int>();

        // Scenes are not part of the stand-in: loading one prints and records its index.
        public static void LoadScene(int sceneBuildIndex)
        {
            Debug.Log("LoadScene " + sceneBuildIndex);
            loaded.Add(sceneBuildIndex);
        }
    }
}
