// Stand-in for the Unity engine (UnityEngine, .UI, .SceneManagement): the members the scripts call, and
// Engine.Step, a frame for the example and tests. AudioSource prints what it plays and stops.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag; unlike Unity, no OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Awake runs at once even on an inactive object, whereas Unity waits until the object
            // becomes active.
            Engine.Send(component, "Awake", null);
            return component;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public void SendMessage(string methodName, object value = null)
        {
            if (components.ToList().Count(c => Engine.Send(c, methodName, value)) == 0)
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        public static GameObject FindGameObjectWithTag(string tag) { return scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Console.WriteLine(message); }

        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
    }

    public class AudioListener : Behaviour { }

    public class Collider2D : Behaviour { }

    public class CanvasGroup : Behaviour { public float alpha = 1f; }

    public class AudioClip
    {
        public string name;
        public float length;

        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private bool playing;
        private double end;

        public bool isPlaying { get { return playing && Time.time < end; } }

        public void Play()
        {
            playing = true;
            end = Time.time + clip.length;
            Console.WriteLine(gameObject.name + " plays " + clip.name);
        }

        public void Stop()
        {
            playing = false;
            Console.WriteLine(gameObject.name + " stops " + clip.name);
        }

        public void PlayOneShot(AudioClip shot) { Console.WriteLine(gameObject.name + " plays " + shot.name + " once"); }
    }

    public struct AnimatorStateInfo
    {
        private string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) { return name == state; }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private string state = "";

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

        public void Play(string stateName) { state = stateName; }

        /// <summary>
        /// layerIndex is ignored: every layer reports the state Play last set.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static int GetInt(string key) { return prefs.TryGetValue(key, out object value) ? (int)value : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out object value) ? (string)value : ""; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static string loadedLevelName = "MainMenu";

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            // The old scene is cleared at once and nothing is loaded in its place. Unity switches
            // scenes only after the current frame.
            GameObject.scene.Clear();
            Engine.invokes.Clear();
        }
    }

    public static class Time
    {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    public static class Engine
    {
        internal static List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            // Scripts get Start, FixedUpdate and Update even when enabled is false, which Unity
            // would skip. FixedUpdate runs once per frame with the frame's deltaTime, not on
            // Unity's fixed step.
            List<MonoBehaviour> live = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in live.Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start", null);
            }
            live.ForEach(s => Send(s, "FixedUpdate", null));
            live.ForEach(s => Send(s, "Update", null));
            foreach (var due in invokes.Where(i => i.due <= Time.now).ToList())
            {
                if (invokes.Remove(due)) Send(due.target, due.method, null);
            }
        }

        internal static bool Send(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    /// <summary>
    /// Setting isOn fires no change event, unlike Unity's Toggle, which invokes onValueChanged.
    /// </summary>
    public class Toggle : Behaviour { public bool isOn; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
    }
}
