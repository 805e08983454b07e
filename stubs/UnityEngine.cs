// Stand-in for the Unity engine (Unity 4 era API), which can't be had here: a plain replacement
// with the members that the game's scripts call. It draws nothing and has no physics beyond
// Physics.Raycast; a child's position follows its parent's, rotations are kept but not applied.
// The host's part (loading scenes, running frames) is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        internal virtual bool IsDestroyed { get { return destroyed; } }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.IsDestroyed;
            bool bNull = (object)b == null || b.IsDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return ReferenceEquals(this, o); }

        public override int GetHashCode() { return base.GetHashCode(); }

        // A clone of the object's GameObject with its children and components, named "NAME(Clone)".
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = source.Clone(null);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return original is GameObject ? clone : clone.GetComponent(original.GetType());
        }

        // The object goes at the end of the frame.
        public static void Destroy(Object o)
        {
            Engine.destroying.Add(o);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { activeSelf = value; }
        }

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Adds the components that the type requires first, as RequireComponent asks.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.type) == null) AddComponent(need.type);
            // Unity runs Awake and OnEnable as a script is added; this stub calls neither.
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public static GameObject Find(string name)
        {
            // Unity also takes a path such as "Parent/Child"; this stub only matches whole names.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array in this stub, unlike Unity, which throws.
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        // Calls METHOD on each behaviour that has it; an IEnumerator it returns runs as a coroutine.
        public void SendMessage(string method, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                var m = b.GetType().GetMethod(method, Engine.Members);
                // Unity logs an error when no script has the method; this stub skips silently.
                if (m == null) continue;
                object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
            }
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.rotation = transform.rotation;
            clone.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component copy = c.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal override bool IsDestroyed { get { return destroyed || gameObject.destroyed; } }

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public bool active
        {
            get { return gameObject.active; }
            set { gameObject.active = value; }
        }

        public Camera camera { get { return gameObject.camera; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Animation animation { get { return gameObject.animation; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Routine> routines = new List<Routine>();

        // Runs the routine up to its first yield at once, as Unity does.
        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine(routine);
            routines.Add(r);
            r.Advance();
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            copy.routines = new List<Routine>();
            return copy;
        }
    }

    internal class Routine
    {
        readonly IEnumerator steps;
        float until;
        int frame;
        public bool done;

        public Routine(IEnumerator steps) { this.steps = steps; }

        // A yield waits for a later frame, and for its WaitForSeconds to pass.
        public bool Ready { get { return !done && Engine.frame > frame && Time.time >= until; } }

        public void Advance()
        {
            done = !steps.MoveNext();
            // Unity waits for a yielded nested IEnumerator or Coroutine to finish; here any yield
            // other than WaitForSeconds waits just one frame.
            WaitForSeconds wait = steps.Current as WaitForSeconds;
            until = Time.time + (wait == null ? 0 : wait.seconds);
            frame = Engine.frame;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 keep = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = keep;
            }
        }

        public Vector3 position
        {
            // Unity also applies the parent's rotation and scale; here the local offset is added
            // unscaled.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform Find(string name)
        {
            // Unity's Find also takes paths through grandchildren; this stub looks at direct
            // children only.
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public void Translate(float x, float y, float z)
        {
            // Unity moves along the object's own rotated axes by default; this stub moves along
            // world axes.
            position += new Vector3(x, y, z);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        // A critically damped spring toward target that takes about smoothTime to arrive.
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            return new Vector3(Damp(current.x, target.x, ref velocity.x, smoothTime),
                               Damp(current.y, target.y, ref velocity.y, smoothTime),
                               Damp(current.z, target.z, ref velocity.z, smoothTime));
        }

        static float Damp(float current, float target, ref float velocity, float smoothTime)
        {
            float omega = 2f / Math.Max(0.0001f, smoothTime);
            float x = omega * Time.deltaTime;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float temp = (velocity + omega * change) * Time.deltaTime;
            velocity = (velocity - omega * temp) * exp;
            return target + (change + temp) * exp;
        }

        public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    public struct Quaternion
    {
        public float z, w;

        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The max is left out, as in Unity's integer Range.
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Space, DownArrow, LeftArrow, RightArrow, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public int tapCount;
        public TouchPhase phase;
    }

    // The host sets the input of the next frame; Engine.Step clears it after the frame.
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool mouse;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        /// <summary>
        /// Keys match by lowercased enum name, so "downarrow" matches DownArrow, whereas Unity
        /// names that key "down".
        /// </summary>
        public static bool GetKey(string name) { return keys.Any(k => k.ToString().ToLower() == name); }

        /// <summary>
        /// Unity reads any button from its input settings; in this stub every name but "Jump" gives
        /// false.
        /// </summary>
        public static bool GetButton(string name) { return name == "Jump" && keys.Contains(KeyCode.Space); }

        /// <summary>
        /// The button number is ignored; Unity tells the left, right and middle buttons apart.
        /// </summary>
        public static bool GetMouseButton(int button) { return mouse; }

        // Engine.Step clears the input after each frame, so what is held in a frame went down in it
        public static bool GetKeyDown(KeyCode key) { return GetKey(key); }

        public static bool GetMouseButtonDown(int button) { return mouse; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;

        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        // The nearest active collider whose box the ray crosses at the collider's depth; rays run
        // along +z, as the stand-in camera casts them.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
                foreach (Collider c in o.components.OfType<Collider>())
                {
                    Vector3 p = c.transform.position;
                    float t = p.z - ray.origin.z;
                    Vector3 at = ray.origin + ray.direction * t;
                    if (t >= 0 && t < nearest && Math.Abs(at.x - p.x) <= c.size.x / 2 && Math.Abs(at.y - p.y) <= c.size.y / 2)
                    {
                        nearest = t;
                        hit.collider = c;
                    }
                }
            return hit.collider != null;
        }
    }

    // A camera looking along +z, 100 pixels a unit, on an 800 x 600 screen.
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.camera).FirstOrDefault(c => c != null); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + new Vector3((p.x - 400) / 100, (p.y - 300) / 100, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            return ScreenToWorldPoint(new Vector3(p.x * 800, p.y * 600, p.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x * 100 + 400, d.y * 100 + 300, d.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
        }
    }

    public static class PlayerPrefs
    {
        // Ints and floats by key; a key never written reads 0.
        public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

        public static int GetInt(string key) { object v; return saved.TryGetValue(key, out v) && v is int ? (int)v : 0; }

        /// <summary>
        /// Unity keeps these on disk between runs; this stub holds them in memory only.
        /// </summary>
        public static void SetInt(string key, int value) { saved[key] = value; }

        public static float GetFloat(string key) { object v; return saved.TryGetValue(key, out v) && v is float ? (float)v : 0; }

        public static void SetFloat(string key, float value) { saved[key] = value; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        // The level loads after the frame.
        public static void LoadLevel(string name) { Engine.next = name; }

        public static void Quit() { Engine.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Rigidbody : Component
    {
        public bool useGravity;
    }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class GUITexture : Behaviour
    {
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public bool loop, mute, isPlaying;

        /// <summary>
        /// isPlaying never returns to false; in Unity it does once a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class AnimationState
    {
        public string name;
        public float length;
        public float speed = 1;
    }

    // Clips of a length of 0 loop; others play for their length at their speed.
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationState current;
        float startTime;

        public void AddClip(string name, float length)
        {
            states.Add(new AnimationState { name = name, length = length });
        }

        /// <summary>
        /// Switches at once with no blend, unlike Unity's timed crossfade.
        /// </summary>
        public void CrossFade(string name)
        {
            current = states.First(s => s.name == name);
            startTime = Time.time;
        }

        public bool isPlaying
        {
            get { return current != null && (current.length <= 0 || (Time.time - startTime) * Math.Abs(current.speed) < current.length); }
        }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
    }
}
