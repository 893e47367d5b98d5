// Stand-in for the Unity engine (objects, components, physics, animation, audio), which is not to be had here: see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool Alive => !destroyed;

        static bool IsNull(Object o) => o is null || !o.Alive;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Engine.DestroyAfter(obj, t);
    }

    public class ScriptableObject : Object { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        /// <summary>Made while a scene loads, it is a scene object; else an asset.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            inScene = Engine.Building;
            if (inScene) Engine.Scene.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && Alive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value || !Alive) return;
            var running = value ? null : Engine.Running(this);
            if (inScene) Engine.Toggled(this);
            active = value;
            if (running != null) Engine.Disable(running);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string t) => tag == t;

        /// <summary>For the host, as the editor adds components.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that was never defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Alive => !destroyed && gameObject.Alive;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Adds only the parent's position, ignoring its rotation and scale, unlike Unity, which
        /// applies the whole parent transform.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.Step(c);
            return c;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal long resumeFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Pixels on a 960x540 screen, 100 to a unit, the camera at its centre.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) * 100 + 480, (p.y - c.y) * 100 + 270, p.z - c.z);
        }
    }

    public class Rigidbody : Component
    {
        float wokenAt = Engine.GameTime;

        public Vector3 position
        {
            get => transform.position;
            set { transform.position = value; wokenAt = Engine.GameTime; }
        }

        public void MovePosition(Vector3 p) => position = p;
        /// <summary>
        /// Sleep comes 0.4 seconds of game time after position was last set, whatever the body
        /// does, unlike Unity, where a body sleeps once its energy stays low.
        /// </summary>
        public bool IsSleeping() => Engine.GameTime - wokenAt >= 0.4f;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
        internal virtual Vector3 Size => new Vector3(1, 1, 1);

        internal bool Overlaps(Collider o)
        {
            Vector3 a = transform.position, b = o.transform.position, s = Size + o.Size;
            return Math.Abs(a.x - b.x) * 2 < s.x && Math.Abs(a.y - b.y) * 2 < s.y && Math.Abs(a.z - b.z) * 2 < s.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Size => size;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
        readonly List<(string parameter, bool value, Action handler)> events = new List<(string, bool, Action)>();

        public void SetBool(string name, bool value)
        {
            if (values.TryGetValue(name, out bool was) ? was == value : !value) return;
            values[name] = value;
            Engine.Show($"animator {this.name}: {name} = {value}");
            foreach (var e in events.Where(e => e.parameter == name && e.value == value).ToList())
                Engine.Call(e.handler);
        }
        /// <summary>
        /// A trigger stays set until ResetTrigger, unlike Unity, where the transition that uses a
        /// trigger resets it.
        /// </summary>
        public void SetTrigger(string name) => SetBool(name, true);
        public void ResetTrigger(string name) => SetBool(name, false);

        /// <summary>For the host: an animation event that a clip fires when the parameter takes this value.</summary>
        public void AddEvent(string parameter, bool value, Action handler) => events.Add((parameter, value, handler));
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Engine.Show($"sound {name}: {clip?.name}");
        /// <summary>
        /// Does nothing, unlike Unity, which stops the sound that is playing.
        /// </summary>
        public void Stop() { }
    }
}
