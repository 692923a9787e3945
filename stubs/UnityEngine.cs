// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, and the
// player loop that runs them as the engine does (Awake, Start, Update, coroutines, scene loads and
// messages). It draws nothing; sounds, links and animator values are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public override string ToString() => name;

        /// <summary>
        /// Only a null test here; in Unity, an object that has been destroyed also converts to
        /// false.
        /// </summary>
        public static implicit operator bool(Object obj) => (object)obj != null;

        /// <summary>
        /// Removes the object at once and ignores components (they do not cast to GameObject);
        /// Unity defers destruction to the end of the frame and also destroys components.
        /// </summary>
        public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject);

        /// <summary>
        /// A component argument makes this cast throw here, whereas Unity accepts a component and
        /// keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.Live().OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (activeSelf)
            {
                Engine.Send(component, "Awake");
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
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

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        public bool isActiveAndEnabled => enabled && gameObject.activeSelf && Engine.objects.Contains(gameObject);
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName) => Engine.StartRoutine(this, Engine.Send(this, methodName) as IEnumerator);
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in a file, so that progress lasts from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out object value) && value is float f ? f : 0;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        static void Set(string key, object value)
        {
            prefs[key] = value;
            File.WriteAllLines(Engine.prefsFile, prefs.Select(p => $"{p.Key}\t{(p.Value is int ? "int" : "float")}\t{Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"));
        }

        internal static void Load()
        {
            prefs.Clear();
            foreach (string[] p in File.Exists(Engine.prefsFile) ? File.ReadAllLines(Engine.prefsFile).Select(l => l.Split('\t')) : [])
            {
                prefs[p[0]] = p[1] == "int" ? (object)int.Parse(p[2]) : float.Parse(p[2], CultureInfo.InvariantCulture);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts a fixed frameTime scaled by timeScale, unlike Unity, where deltaTime
        /// follows the real frame rate.
        /// </summary>
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer,
    }

    public static class Application
    {
        // Set by the host, as a build's settings set them.
        public static RuntimePlatform platform;
        public static string identifier;

        public static void OpenURL(string url) => Console.WriteLine("URL opened: " + url);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"sound: {name} plays its music, volume {volume}");
        }

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound: {name} plays {clip} once");
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) => Console.WriteLine($"animator: {this.name} {name} = {value}");
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// The player loop: the scenes in build order, the live objects and the running coroutines.
    /// </summary>
    internal static class Engine
    {
        public const float frameTime = 0.02f;
        public const string prefsFile = "playerprefs.txt";
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string pendingScene;
        static readonly List<Routine> routines = new List<Routine>();

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }

        public static IEnumerable<Component> Live() => objects.Where(g => g.activeSelf).SelectMany(g => g.components).ToList();

        /// <summary>A fresh engine with the first scene loaded; the first scene gets no OnLevelWasLoaded.</summary>
        public static void Start()
        {
            objects.Clear();
            routines.Clear();
            pendingScene = null;
            Time.timeScale = 1;
            PlayerPrefs.Load();
            Load(0);
        }

        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / frameTime); frame > 0; frame--)
            {
                Frame();
            }
        }

        static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            List<Routine> resuming = routines.ToList();
            List<MonoBehaviour> scripts = Live().OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => s.isActiveAndEnabled && !s.started))
            {
                script.started = true;
                StartRoutine(script, Send(script, "Start") as IEnumerator);
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.isActiveAndEnabled))
            {
                Send(script, "Update");
            }
            // Coroutines of an inactive object are only paused here and resume if it is
            // reactivated; Unity stops them when the object is deactivated.
            foreach (Routine routine in resuming.Where(r => r.owner.gameObject.activeSelf))
            {
                if ((routine.wait -= Time.deltaTime) < 0.0001f)
                {
                    Step(routine);
                }
            }
            if (pendingScene != null)
            {
                int index = scenes.FindIndex(s => s.name == pendingScene);
                pendingScene = null;
                objects.RemoveAll(g => !g.kept);
                routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
                Load(index);
                foreach (MonoBehaviour script in Live().OfType<MonoBehaviour>())
                {
                    Send(script, "OnLevelWasLoaded", index);
                }
            }
        }

        static void Load(int index)
        {
            Console.WriteLine($"scene loaded: {scenes[index].name} ({index})");
            scenes[index].build();
        }

        public static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            if (steps != null)
            {
                Routine routine = new Routine { owner = owner, steps = steps };
                routines.Add(routine);
                Step(routine);
            }
        }

        static void Step(Routine routine)
        {
            try
            {
                if (routine.steps.MoveNext())
                {
                    routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0;
                    return;
                }
            }
            catch (Exception e)
            {
                Print(e, routine.owner, "coroutine");
            }
            routines.Remove(routine);
        }

        /// <summary>Calls a script's message or method by name, printing what it throws, as the engine does.</summary>
        public static object Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Print(e.InnerException, target, message);
                return null;
            }
        }

        static void Print(Exception e, Component target, string message) =>
            Console.WriteLine($"{e.GetType().Name}: {e.Message} ({target.GetType().Name}.{message})");
    }
}
