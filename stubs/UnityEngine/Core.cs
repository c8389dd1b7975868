// Stand-in for Unity's object model (UnityEngine): objects, components and their lifecycle, driven by EngineHost.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each GameObject registers itself with EngineHost when made and gets a Transform as its first
    /// component. Destroy only queues an object for EngineHost. Once the destroyed flag is set, the
    /// object tests false and equals null, so GetComponent, GetComponentsInChildren, Find and
    /// Camera.main pass over it. GUI.Button reads Input's mouse state, and GUILayout adds each
    /// label to EngineHost.Labels.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string _name = string.Empty;
        public virtual string name { get => _name; set => _name = value; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>As in Unity, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Clones a GameObject with its components and their public field values; a component argument returns the clone's component.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineHost.Clone(original, position);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => EngineHost.destroyQueue.Add(obj);

        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).keep = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool keep, prefab, awake;

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            this.prefab = prefab;
            Attach(new Transform());
            EngineHost.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public Renderer renderer => GetComponent<Renderer>();

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>Adds a component; on a live object that has already awoken, its Awake runs at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = (T)Attach(new T());
            if (awake) EngineHost.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) =>
            EngineHost.objects.FirstOrDefault(o => !o.prefab && !o.destroyed && o.name == name);

        /// <summary>Calls the named method, private ones too, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                EngineHost.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => GetComponent<AudioSource>();
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            void Walk(Transform t)
            {
                found.AddRange(t.gameObject.components.Where(c => !c.destroyed).OfType<T>());
                foreach (var child in t.children) Walk(child);
            }
            Walk(transform);
            return found.ToArray();
        }
    }

    /// <summary>A child's position is its parent's position plus its localPosition.</summary>
    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // Parent rotation and scale are ignored, unlike Unity, where the parents' rotation and
            // scale turn and stretch a child's local position before it is added.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        /// <summary>Keeps the world position, as the engine does.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                var world = position;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Only eulerAngles changes and localRotation stays as it is, unlike Unity, where both
        /// describe the one orientation that Rotate turns.
        /// </summary>
        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) => Debug.Log(message);

        /// <summary>Runs to the first yield at once; the rest runs frame by frame while this object lives.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
    }

    public sealed class Coroutine { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Any live camera found first in EngineHost.objects is returned, unlike Unity, which
        /// returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => EngineHost.objects.Where(o => !o.prefab && !o.destroyed)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public byte[] bytes;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new();
        public Texture mainTexture;
        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : default;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new();
        public bool isPlaying;
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public class GUISkin : Object { }

    public sealed class GUILayoutOption
    {
        internal float height;
    }

    /// <summary>A button is true on the frame a click is released inside its rectangle (GUI space: y from the top).</summary>
    public static class GUI
    {
        public static GUISkin skin;

        public static bool Button(Rect position, string text) =>
            Input.released && position.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
    }

    /// <summary>Stacks controls down the area, each as tall as its Height option or 20.</summary>
    public static class GUILayout
    {
        static Rect area;
        static float cursor;

        public static void BeginArea(Rect screenRect) { area = screenRect; cursor = screenRect.y; }
        public static void EndArea() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static GUILayoutOption Height(float height) => new GUILayoutOption { height = height };

        static Rect Next(GUILayoutOption[] options)
        {
            float h = options.Length > 0 ? options[0].height : 20;
            var r = new Rect(area.x, cursor, area.width, h);
            cursor += h;
            return r;
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            Next(options);
            EngineHost.Labels.Add(text);
        }

        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(Next(options), text);
    }
}
