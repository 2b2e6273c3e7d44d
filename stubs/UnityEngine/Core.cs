// Stand-in for the Unity engine (UnityEngine.dll is not on this machine; Unity is a host and is not rebuilt):
// objects, components and the MonoBehaviour lifecycle that the Engine loop drives, with only the members that the
// scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
        /// <summary>Releases the engine's side of an object; nothing here holds native memory.</summary>
        public static void Destroy(Object obj) { }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public T GetComponent<T>() where T : Component { return go == null ? null : go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal bool done;
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>The body of a converted UnityScript file; the engine runs it once, right after Awake.</summary>
        public virtual void Main() { }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        internal MethodInfo Message(string name)
        {
            return GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, Type.EmptyTypes, null);
        }

        internal void Send(string name)
        {
            MethodInfo m = Message(name);
            if (m == null || m.DeclaringType == typeof(MonoBehaviour)) return;
            object r = m.Invoke(this, null);
            if (r is IEnumerator e) StartCoroutine(e);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name || o.name == name.TrimStart('/'));
        }

        /// <summary>Adds a component; for a MonoBehaviour, Awake and the converted script body run at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            if (c is MonoBehaviour)
            {
                // Kept in the frame list before Awake runs, so a component that Awake adds comes after it.
                Engine.behaviours.Add((MonoBehaviour)c);
            }
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                mb.Send("Awake");
                mb.Main();
            }
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) if (c is T t) return t;
            // Renderer and Rigidbody exist on every object that asks for them, as in a scene built with them.
            if (typeof(T) == typeof(Renderer) || typeof(T) == typeof(Rigidbody) || typeof(T) == typeof(AudioSource))
                return (T)AddComponent(typeof(T));
            return null;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            if (type == typeof(Renderer) || type == typeof(Rigidbody) || type == typeof(AudioSource)) return AddComponent(type);
            return null;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localPosition { get { return position; } set { position = value; } }
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Shader shader;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Camera : Behaviour
    {
        static Camera cam;

        /// <summary>The scene's camera: a plain one that looks down the z axis with world units as pixels.</summary>
        public static Camera main { get { return cam ?? (cam = new Camera()); } }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class AudioClip : Object { }
    public class AssetBundle : Object { }

    /// <summary>No sound device here: a source keeps its settings and plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class Debug
    {
        static TextWriter log;

        /// <summary>Where the log goes: env UNITY_LOG=console echoes it, =off drops it, else player.log.</summary>
        static TextWriter Log0
        {
            get
            {
                if (log == null)
                {
                    string mode = Environment.GetEnvironmentVariable("UNITY_LOG");
                    if (mode == "console") log = Console.Out;
                    else if (mode == "off") log = TextWriter.Null;
                    else log = TextWriter.Synchronized(new StreamWriter("player.log", false) { AutoFlush = true });
                }
                return log;
            }
        }

        public static void Log(object message) { Log0.WriteLine(message); }
        public static void LogWarning(object message) { Log0.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Log0.WriteLine("Error: " + message); }
    }

    public enum SystemLanguage { English, Chinese, ChineseTraditional, ChineseSimplified, Japanese }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum UserAuthorization { WebCam = 1, Microphone = 2 }

    public static class Application
    {
        public static bool runInBackground;
        public static SystemLanguage systemLanguage = SystemLanguage.ChineseTraditional;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Every address the app asked the browser to open, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        /// <summary>Permissions the person granted; the camera is granted as on a phone where the user said yes.</summary>
        public static UserAuthorization granted = UserAuthorization.WebCam;

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Engine.Print("open URL: " + url);
        }

        public static void Quit() { Engine.quit = true; }

        public static bool HasUserAuthorization(UserAuthorization mode) { return (granted & mode) == mode; }

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { return new AsyncOperation(); }
    }

    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        internal static float skipped;
        internal static float frameStart;
        internal static float lastFrame;
        public static int frameCount;

        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds + skipped; } }
        public static float time { get { return frameStart; } }
        public static float deltaTime { get { return frameStart - lastFrame; } }
        /// <summary>One scene is loaded for the whole run, at the start.</summary>
        public static float timeSinceLevelLoad { get { return frameStart; } }
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 1024;
    }

    public static class SystemInfo
    {
        /// <summary>The device id: kept in PlayerPrefs so that it stays the same across starts, as a phone's does.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = PlayerPrefs.GetString("__deviceUniqueIdentifier");
                if (id.Length == 0)
                {
                    id = Guid.NewGuid().ToString("N");
                    PlayerPrefs.SetString("__deviceUniqueIdentifier", id);
                    PlayerPrefs.Save();
                }
                return id;
            }
        }

        public static string operatingSystem
        {
            get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; }
        }
    }
}

// Three scripts name these namespaces and use nothing in them; one type each lets the using directives resolve.
namespace UnityEngine.UI { public class Graphic : Behaviour { } }
namespace UnityEngine.Networking { public class UnityWebRequest { } }
namespace UnityEngine.SceneManagement { public static class SceneManager { } }
