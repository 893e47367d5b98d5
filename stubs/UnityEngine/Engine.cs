// Stand-in for the Unity engine (the frame loop, input, time, scenes, saves), which is not to be had here: see README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the Unity player does around the scripts: the host registers and loads scenes, presses
    /// keys and runs frames. One frame is one 0.02 s physics step.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal static bool Building;
        internal static string ActiveScene;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(GameObject target, bool was)> toggled = new List<(GameObject, bool)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static double time;
        static long frame;

        /// <summary>Where PlayerPrefs are kept: the PLAYERPREFS_FILE setting, else PlayerPrefs.txt here.</summary>
        public static string PrefsFile = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
        public static TextWriter Out = Console.Out;
        public static float GameTime => (float)time;
        public static int Errors { get; private set; }
        public static bool HasQuit { get; set; }

        public static void RegisterScene(string name, Action build) => builders[name] = build;

        public static void LoadScene(string name)
        {
            foreach (var g in Scene) g.destroyed = true;
            Scene.Clear();
            coroutines.Clear();
            destroys.Clear();
            toggled.Clear();
            touching.Clear();
            Building = true;
            try { builders[name](); }
            finally { Building = false; }
            ActiveScene = name;
            Show("scene " + name);
        }

        public static void Press(KeyCode key) => Input.Press(key);
        public static void Release(KeyCode key) => Input.Release(key);

        /// <summary>
        /// Awake and Start run here, at the start of the first frame after an object is active, and
        /// FixedUpdate with the trigger pass runs exactly once per frame; Unity calls Awake when
        /// the object is loaded or instantiated and may run FixedUpdate zero or several times in
        /// one frame.
        /// </summary>
        public static void Frame()
        {
            var all = Behaviours();
            foreach (var b in all.Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                b.awoken = true;
                Invoke(b, "Awake");
            }
            foreach (var b in all.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Invoke(b, "Start");
            }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Triggers();
            }
            Each("Update");
            foreach (var c in coroutines.ToList())
            {
                if (!c.owner.Alive || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (frame >= c.resumeFrame && time >= c.resumeAt) Step(c);
            }
            foreach (var d in destroys.Where(d => d.due <= time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            foreach (var g in toggled.Where(t => t.target.activeSelf != t.was).Select(t => t.target).Distinct().ToList())
                Show((g.activeSelf ? "show " : "hide ") + g.name);
            toggled.Clear();
            Input.EndFrame();
            time += Time.deltaTime;
            frame++;
        }

        /// <summary>Runs a callback as the engine does: an exception is printed and counted, and play goes on.</summary>
        public static void Call(Action action, string where = "")
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors++;
                Out.WriteLine($"  error: {where}{e.GetType().Name}: {e.Message}");
            }
        }

        /// <summary>Shown and hidden objects are told once a frame, so a hide and show at once is no change.</summary>
        internal static void Toggled(GameObject g)
        {
            if (!Building && !toggled.Any(t => ReferenceEquals(t.target, g))) toggled.Add((g, g.activeSelf));
        }

        internal static void Show(string line)
        {
            if (!Building) Out.WriteLine("  " + line);
        }

        static List<MonoBehaviour> Behaviours() => Scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string method)
        {
            foreach (var b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Invoke(b, method);
        }

        static void Invoke(MonoBehaviour target, string name, params object[] args)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) Call(() => m.Invoke(target, args), $"{target.GetType().Name}.{name}: ");
        }

        /// <summary>Box overlaps between a trigger and a collider whose object has a Rigidbody.</summary>
        static void Triggers()
        {
            var colliders = Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // A pair counts only when the non-trigger side's object has a Rigidbody; Unity
                    // also sends trigger messages when the Rigidbody is on the trigger's own
                    // object.
                    bool pair = (a.isTrigger && b.GetComponent<Rigidbody>() != null) || (b.isTrigger && a.GetComponent<Rigidbody>() != null);
                    if (pair && !ReferenceEquals(a.gameObject, b.gameObject) && a.Overlaps(b)) now.Add((a, b));
                }
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Send(p, "OnTriggerExit");
            foreach (var p in now) Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            touching = new HashSet<(Collider, Collider)>(now);
        }

        static bool Valid(Collider c) => c.Alive && c.enabled && c.gameObject.activeInHierarchy;

        static void Send((Collider a, Collider b) p, string message)
        {
            foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
                foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (Valid(p.a) && Valid(p.b)) Invoke(b, message, other);
        }

        internal static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            bool more = false;
            Call(() => more = c.routine.MoveNext(), $"{c.owner.GetType().Name} coroutine: ");
            if (!more) return;
            c.resumeFrame = frame + 1;
            // Only WaitForSeconds delays a coroutine here; any other yielded value, such as a
            // nested IEnumerator, resumes it the next frame, whereas Unity waits for a nested
            // coroutine to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : time;
            coroutines.Add(c);
        }

        static bool IsUnder(GameObject x, GameObject g)
        {
            for (var t = x.transform; t != null; t = t.parent)
                if (ReferenceEquals(t.gameObject, g)) return true;
            return false;
        }

        /// <summary>The behaviours under g that are running now, to be told OnDisable once g is off.</summary>
        internal static List<MonoBehaviour> Running(GameObject g) =>
            Behaviours().Where(b => b.awoken && b.gameObject.activeInHierarchy && IsUnder(b.gameObject, g)).ToList();

        internal static void Disable(List<MonoBehaviour> running)
        {
            foreach (var b in running) Invoke(b, "OnDisable");
        }

        internal static void DestroyAfter(Object target, float seconds) => destroys.Add((target, time + seconds));

        static void DestroyNow(Object target)
        {
            if (!(target is GameObject g) || !g.Alive)
            {
                target.destroyed = true;
                return;
            }
            Disable(Running(g));
            foreach (var x in Scene.Where(x => IsUnder(x, g)).ToList())
            {
                x.destroyed = true;
                Scene.Remove(x);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed 0.02 s times timeScale, the same in Update as in FixedUpdate; in Unity, Update
        /// sees the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    /// <summary>
    /// Only six keys exist here, far fewer than in Unity's KeyCode.
    /// </summary>
    public enum KeyCode { A, D, E, Tab, LeftShift, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        internal static void Press(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        internal static void Release(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine("  log: " + message);
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.HasQuit = true;
            Engine.Show("quit");
        }
    }

    /// <summary>Strings, floats and ints kept in Engine.PrefsFile, written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != Engine.PrefsFile)
                {
                    loadedFrom = Engine.PrefsFile;
                    values = File.Exists(loadedFrom)
                        ? File.ReadAllLines(loadedFrom).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";
        public static float GetFloat(string key) => HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : 0f;
        public static int GetInt(string key) => HasKey(key) ? int.Parse(Values[key], CultureInfo.InvariantCulture) : 0;
        public static void SetString(string key, string value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Write();
        }

        /// <summary>
        /// Every change is written to the file at once; Unity keeps changes in memory and writes
        /// them on PlayerPrefs.Save or when the game quits.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            Write();
        }

        static void Write() => File.WriteAllLines(loadedFrom, values.Select(kv => kv.Key + "\t" + kv.Value));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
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
        /// <summary>
        /// The scene is rebuilt at once, inside this call; Unity's LoadScene finishes loading in
        /// the next frame.
        /// </summary>
        public static void LoadScene(string name) => Engine.LoadScene(name);
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}
