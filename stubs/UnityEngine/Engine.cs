// Stand-in for the Unity engine (a host, not rebuilt): the objects, messages, frames, time, input and
// scene loads that the scripts use, with only the members they call. The host (the example) registers
// the scene builders and steps the frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public readonly Transform transform;
        public readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Deactivating sends no OnDisable here, unlike Unity, which sends it to each enabled
        /// script.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy && !Engine.building) Engine.Enable(this);
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Unity runs Awake and OnEnable at once on a component added to an active object. This
        /// stub runs neither, and it never sends Awake at all.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { name = name };
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() != null) return t.gameObject.GetComponent<T>();
            return null;
        }

        /// <summary>
        /// A message with no receiver passes silently here, where Unity's default logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) { Engine.Schedule(time, Call(methodName)); }

        IEnumerator Call(string methodName)
        {
            Engine.Send(this, methodName, null);
            yield break;
        }

        public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position is a plain field, so moving a parent does not move its children here, unlike
        /// Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform GetChild(int index) { return children[index]; }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MissingComponentException : Exception { }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
    }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        /// <summary>Fingers held now, in pixels; set by the host.</summary>
        public static List<Vector2> touches = new List<Vector2>();

        /// <summary>The host presses a key: it is down for the next frame only.</summary>
        public static void Press(KeyCode key) { next.Add(key); }
        internal static void NextFrame() { down = next; next = new HashSet<KeyCode>(); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return new Touch { position = touches[index] }; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and only in memory, so they are lost when the program exits, while
        /// Unity saves them.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        public static bool isPlaying = true;
        public static int loadedLevel { get { return Engine.loaded; } }
        public static void OpenURL(string url) { Console.WriteLine("open URL " + url); }
        public static void Quit() { isPlaying = false; }
        public static void LoadLevel(int index) { Engine.pending = index; }
    }

    /// <summary>The host's side of the stand-in: build settings, the scene's objects and the frame step.</summary>
    public static class Engine
    {
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<double, IEnumerator>> routines = new List<KeyValuePair<double, IEnumerator>>();
        static double now;
        internal static bool building;
        internal static int? pending;
        internal static int loaded = -1;
        public static List<GameObject> objects = new List<GameObject>();

        /// <summary>Adds a scene to the build settings: its index is the order of registration.</summary>
        public static void Register(string scene, Action build) { scenes.Add(new KeyValuePair<string, Action>(scene, build)); }

        public static string scene { get { return scenes[loaded].Key; } }

        internal static void Load(string scene) { pending = scenes.FindIndex(s => s.Key == scene); }

        /// <summary>One frame of step seconds: a pending scene load, Start, Update, then due Invokes and coroutines.</summary>
        public static void Frame(float step)
        {
            if (pending != null)
            {
                loaded = pending.Value;
                pending = null;
                objects = new List<GameObject>();
                routines.Clear();
                building = true;
                scenes[loaded].Value();
                building = false;
                foreach (GameObject o in objects.Where(o => o.transform.parent == null && o.activeSelf).ToList()) Enable(o);
            }
            Input.NextFrame();
            Time.deltaTime = step * Time.timeScale;
            now += Time.deltaTime;
            List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started)) { b.started = true; Send(b, "Start", null); }
            foreach (MonoBehaviour b in live) Send(b, "Update", null);
            foreach (var r in routines.Where(r => r.Key <= now + 1e-6).ToList())
            {
                routines.Remove(r);
                Resume(r.Value);
            }
        }

        internal static void Enable(GameObject o)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) Send(b, "OnEnable", null);
            foreach (Transform c in o.transform.children.Where(c => c.gameObject.activeSelf).ToList()) Enable(c.gameObject);
        }

        internal static void Schedule(float delay, IEnumerator routine)
        {
            routines.Add(new KeyValuePair<double, IEnumerator>(now + delay, routine));
        }

        /// <summary>Runs a coroutine to its next yield and schedules the rest by scaled time.</summary>
        internal static void Resume(IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e) { Debug.Log(e); return; }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            Schedule(wait == null ? 0 : wait.seconds, routine);
        }

        /// <summary>Calls a script's message by name, private ones included; what it throws is logged.</summary>
        public static void Send(MonoBehaviour target, string methodName, object value)
        {
            MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }
    }
}
