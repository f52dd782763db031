// A plain stand-in for the parts of the Unity engine that the showroom's scripts use. Unity can't
// run here and is not rebuilt: this holds a scene's objects, runs its frames (Engine) and gives only
// the members that the scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's part: the scene's objects and the frame loop that drives their scripts.
    /// </summary>
    public static class Engine
    {
        public static float frameTime = 1f / 30;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        /// <summary>
        /// Empties the scene, so that a new one can be built, and starts time again.
        /// </summary>
        public static void Clear()
        {
            objects.Clear();
            routines.Clear();
            started.Clear();
            Time.time = 0;
            SceneManagement.SceneManager.requested = -1;
        }

        /// <summary>
        /// One frame: time moves on, each script on an active object gets Start once and then
        /// Update, and the coroutines whose wait has passed go on.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = frameTime;
            Time.time += frameTime;
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour behaviour && go.activeInHierarchy)
                    {
                        if (started.Add(behaviour))
                        {
                            Call(behaviour, "Start");
                        }
                        Call(behaviour, "Update");
                    }
                }
            }
            foreach (var waiting in routines.ToArray())
            {
                if (waiting.at <= Time.time)
                {
                    routines.Remove(waiting);
                    Resume(waiting.routine);
                }
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
        }

        // As in Unity, a script's own methods are found by name, and what they throw is logged.
        static void Call(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                MonoBehaviour.print(e.InnerException);
            }
        }
    }

    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        internal bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T found) return found;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string name { get { return gameObject.name; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localEulerAngles { get; set; }

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// The components of type T on this object and on every object below it.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found) where T : class
        {
            foreach (Component c in gameObject.components)
            {
                if (c is T t) found.Add(t);
            }
            foreach (Transform child in children)
            {
                child.Collect(found);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine to its first yield now; the frame loop resumes it after its wait.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }

        /// <summary>
        /// The engine's log, which goes to standard error.
        /// </summary>
        public static void print(object message) { Console.Error.WriteLine(message); }
    }

    public class Camera : Component
    {
        /// <summary>
        /// The scene's camera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null) return camera;
                }
                return null;
            }
        }
    }

    public class Light : Component
    {
        public float spotAngle, intensity;
    }

    public class WheelCollider : Component
    {
        public float suspensionDistance;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Material
    {
        public Color color;

        public void SetColor(string name, Color value)
        {
            if (name == "_Color") color = value;
        }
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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Quaternion { }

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

        public static Color blue { get { return new Color(0, 0, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color yellow { get { return new Color(1, 1, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }

        /// <summary>
        /// From a toward b by t, which is held between 0 and 1.
        /// </summary>
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
        public static bool operator !=(Color a, Color b) { return !(a == b); }
        public override bool Equals(object other) { return other is Color c && this == c; }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
    }

    public static class ColorUtility
    {
        /// <summary>
        /// Reads a colour written "#RRGGBBAA".
        /// </summary>
        public static bool TryParseHtmlString(string html, out Color color)
        {
            color = new Color();
            if (html.Length != 9 || html[0] != '#'
                || !uint.TryParse(html.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint v))
            {
                return false;
            }
            color = new Color((v >> 24) / 255f, (v >> 16 & 0xFF) / 255f, (v >> 8 & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }

        /// <summary>
        /// Goes from 0 up to length and back down as t grows.
        /// </summary>
        public static float PingPong(float t, float length)
        {
            float m = t % (2 * length);
            return m <= length ? m : 2 * length - m;
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Saved values, kept in a file of key=value lines, so that a later start reads them.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out int value) ? value : 0;
        }

        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            List<string> lines = new List<string>();
            foreach (var pref in prefs)
            {
                lines.Add(pref.Key + "=" + pref.Value);
            }
            File.WriteAllLines(path, lines);
        }

        static Dictionary<string, int> Read()
        {
            Dictionary<string, int> prefs = new Dictionary<string, int>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int at = line.IndexOf('=');
                    prefs[line.Substring(0, at)] = int.Parse(line.Substring(at + 1), CultureInfo.InvariantCulture);
                }
            }
            return prefs;
        }
    }

    public static class Application
    {
        public static void LoadLevelAsync(int index) { SceneManagement.SceneManager.LoadSceneAsync(index); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { }

    public class Outline : Component
    {
        public Color effectColor;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene index asked for last, or -1. No scenes ship with this project, so none loads.
        /// </summary>
        public static int requested = -1;

        public static void LoadSceneAsync(int index)
        {
            requested = index;
            MonoBehaviour.print("scene " + index + " asked for");
        }
    }
}
