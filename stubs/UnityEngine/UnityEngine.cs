// A plain stand-in for the Unity engine, which is not rebuilt: the objects, components and frame loop
// that the game's scripts and the example's host call, and no more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;
        internal virtual bool Dead => destroyed;

        // Unity's "fake null": a destroyed object compares equal to null.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.Dead;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Destroy takes effect at once in this stub, so the object reads as null straight away;
        /// Unity destroys it only after the current frame's update.
        /// </summary>
        public static void Destroy(Object o) => o.destroyed = true;
        public static T FindObjectOfType<T>() where T : Object => Engine.All<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault(c => c);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Dead => base.Dead || gameObject.Dead;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : Component
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T c)
                    return c;
            return null;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    // Position and rotation are kept relative to the parent, so a child moves and turns with it.
    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set { var p = position; var r = rotation; parentTransform = value; position = p; rotation = r; }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The velocity is only added to the position each frame here; Unity's Rigidbody also falls
        /// under gravity by default.
        /// </summary>
        public Vector3 velocity;
    }

    public class AnimationState
    {
        public float speed = 1;
        internal float frames;
    }

    // The clips are blank placeholders, each lasting one second (50 frames) at speed 1.
    public class Animation : Component
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string current { get; private set; }
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
        public bool IsPlaying(string name) => name == current && this[name].frames < 50;
        public void Play() { if (current != null) this[current].frames = 0; }

        public void CrossFade(string name)
        {
            if (IsPlaying(name))
                return;
            current = name;
            this[name].frames = 0;
        }

        internal void Advance() { if (current != null) this[current].frames += this[current].speed; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        AudioClip playing;
        public bool loop, playOnAwake;
        public bool isPlaying { get; private set; }

        public AudioClip clip
        {
            get => playing;
            set { if (value != playing) isPlaying = false; playing = value; }
        }

        /// <summary>
        /// Playback never ends by itself here, as clips have no length; in Unity a clip that does
        /// not loop stops at its end.
        /// </summary>
        public void Play() => isPlaying = playing != null;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal int frames;
        public WaitForSeconds(float seconds) { frames = Time.Frames(seconds); }
    }

    public static class Time
    {
        internal static int frame;
        /// <summary>
        /// Every frame lasts a fixed 0.02 s here, while Unity's deltaTime changes with the frame
        /// rate.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => frame * deltaTime;
        internal static int Frames(float seconds) => (int)Math.Round(seconds / deltaTime);
    }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// The set value comes back at once; Unity's GetAxis smooths keyboard input over time, and
        /// only GetAxisRaw does not.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public static class Physics
    {
        // Every object on a layer in the mask is flat ground at its height.
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Engine.objects.Any(g =>
            {
                var distance = (g.transform.position.y - origin.y) / direction.y * direction.magnitude;
                return g && (layerMask >> g.layer & 1) == 1 && distance >= 0 && distance <= maxDistance;
            });
    }

    // The host's side of the engine: scenes and the frame loop.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<(MonoBehaviour owner, IEnumerator routine, int due)> routines = new List<(MonoBehaviour, IEnumerator, int)>();

        public static void NewScene()
        {
            objects.Clear();
            routines.Clear();
            Input.axes.Clear();
            Time.frame = 0;
        }

        // Runs a coroutine to its next yield: WaitForSeconds, or null for one frame.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.frame + ((routine.Current as WaitForSeconds)?.frames ?? 1)));
        }

        public static void Run(float seconds)
        {
            for (var n = Time.Frames(seconds); n > 0; n--, Time.frame++)
            {
                var scripts = All<MonoBehaviour>();
                // Awake and OnEnable are never called here, unlike Unity, which calls Awake when a
                // component is added.
                foreach (var m in scripts.Where(m => !m.started))
                {
                    m.started = true;
                    Call(m, "Start");
                }
                scripts.ForEach(m => Call(m, "Update"));
                foreach (var r in routines.Where(r => r.due <= Time.frame).ToList())
                {
                    routines.Remove(r);
                    if (r.owner)
                        Step(r.owner, r.routine);
                }
                scripts.ForEach(m => Call(m, "LateUpdate"));
                All<Animation>().ForEach(a => a.Advance());
                // FixedUpdate runs once per frame after LateUpdate here; Unity runs it before
                // Update, as often as its fixed timestep needs.
                scripts.ForEach(m => Call(m, "FixedUpdate"));
                All<Rigidbody>().ForEach(b => b.transform.position += b.velocity * Time.deltaTime);
            }
        }

        internal static List<T> All<T>() where T : Object => objects.SelectMany(g => g.components).OfType<T>().Where(c => c).ToList();

        // Unity's messages are private methods found by name; an exception is logged and the frame goes on.
        static void Call(MonoBehaviour m, string message)
        {
            try
            {
                if (m)
                    ((Action)Delegate.CreateDelegate(typeof(Action), m, message, false, false))?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
}
