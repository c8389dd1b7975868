// The host's part of the engine stand-in: what the engine does between script calls (frames, lifecycle,
// coroutines, level loads, native messages), and what a run or a test uses to make objects and give input.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Object> destroyQueue = new();
        internal static string pendingLevel;
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new();
        static readonly ConcurrentQueue<(string obj, string method, string msg)> messages = new();

        public static string LoadedLevel { get; private set; }
        public static event Action<string> LevelLoaded;
        public static readonly List<string> OpenedUrls = new();
        /// <summary>Labels shown by GUILayout in the last frame.</summary>
        public static readonly List<string> Labels = new();
        public static bool Quit;
        public static int FrameCount { get; private set; }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate void MessageSink(IntPtr obj, IntPtr method, IntPtr msg);
        static readonly MessageSink sink = (o, m, s) =>
            SendMessage(Marshal.PtrToStringUTF8(o), Marshal.PtrToStringUTF8(m), Marshal.PtrToStringUTF8(s));

        [DllImport("unitynative")]
        static extern void UnitySetMessageSink(MessageSink sink);

        static EngineHost() => UnitySetMessageSink(sink);

        /// <summary>UnitySendMessage: delivered to GameObject.Find(obj).SendMessage(method, msg) at the next frame.</summary>
        public static void SendMessage(string obj, string method, string msg) => messages.Enqueue((obj, method, msg));

        /// <summary>Clears the scene, kept objects too, and the input, settings and records of earlier runs.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList()) Remove(o);
            destroyQueue.Clear();
            routines.Clear();
            messages.Clear();
            pendingLevel = null;
            LoadedLevel = null;
            LevelLoaded = null;
            OpenedUrls.Clear();
            Labels.Clear();
            Quit = false;
            FrameCount = 0;
            Input.mouseDown = Input.released = false;
            Input.mousePosition = Input.acceleration = default;
            Input.keys.Clear();
            Input.keysDown.Clear();
            Application.platform = RuntimePlatform.OSXEditor;
            Screen.width = 640;
            Screen.height = 960;
            Screen.orientation = ScreenOrientation.Portrait;
            Time.deltaTime = 1f / 60f;
            Random.rng = new System.Random(1);
            iPhoneKeyboard.opened = null;
        }

        /// <summary>An object of the loaded scene: it awakes at the start of the next frame.</summary>
        public static GameObject Make(string name) => new GameObject(name, false);

        /// <summary>An asset not in the scene, to be instantiated: never found, updated or awoken.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        /// <summary>Every component of the type on the live objects of the scene.</summary>
        public static T[] Components<T>() => objects.Where(o => !o.prefab && !o.destroyed).SelectMany(o => o.components.OfType<T>()).ToArray();

        public static void Touch(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y);
            Input.mouseDown = true;
        }

        /// <summary>The touch ends; the next frame sees the release (a click for GUI buttons).</summary>
        public static void Release()
        {
            Input.mouseDown = false;
            Input.released = true;
        }

        public static void PressKey(KeyCode key)
        {
            Input.keys.Add(key);
            Input.keysDown.Add(key);
        }

        /// <summary>The user types text into the open keyboard and closes it.</summary>
        public static void Type(string text)
        {
            iPhoneKeyboard.opened.text = text;
            iPhoneKeyboard.opened.active = false;
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Steps frames until the condition holds, with WWW requests in flight; false after the time-out.</summary>
        public static bool RunUntil(Func<bool> condition, double seconds = 10)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                Frame();
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        static IEnumerable<MonoBehaviour> Live() => objects.ToList()
            .Where(o => !o.prefab && !o.destroyed)
            .SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        /// <summary>
        /// Unity also calls FixedUpdate and LateUpdate, and sends OnGUI once for each GUI event in
        /// a frame; this frame calls only Start, Update, coroutines and OnGUI, each once.
        /// </summary>
        static void Frame()
        {
            FrameCount++;
            Labels.Clear();
            var running = routines.ToList();
            while (messages.TryDequeue(out var m)) GameObject.Find(m.obj)?.SendMessage(m.method, m.msg);
            foreach (var o in objects.ToList().Where(o => !o.prefab && !o.awake))
                Awake(o);
            foreach (var b in Live().ToList())
                if (!b.started && b.enabled && !b.destroyed && !destroyQueue.Contains(b.gameObject)) { b.started = true; Call(b, "Start"); }
            foreach (var b in Live().ToList())
                if (b.started && b.enabled && !b.destroyed) Call(b, "Update");
            foreach (var r in running)
            {
                if (!routines.Contains(r)) continue;
                if (r.routine.Current is WWW w && !w.isDone) continue;
                if (!r.routine.MoveNext()) routines.Remove(r);
            }
            foreach (var b in Live().ToList())
                if (b.started && b.enabled && !b.destroyed) Call(b, "OnGUI");
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            Input.released = false;
            Input.keysDown.Clear();
            foreach (var o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
            if (pendingLevel != null)
            {
                var level = pendingLevel;
                pendingLevel = null;
                // Unlike Unity, the load sends no OnLevelWasLoaded message to the objects that
                // remain.
                foreach (var o in objects.Where(o => !o.prefab && !o.keep).ToList()) Remove(o);
                LoadedLevel = level;
                Debug.Log("Level loaded: " + level);
                LevelLoaded?.Invoke(level);
            }
        }

        /// <summary>
        /// Unity sends OnDisable and OnDestroy to a destroyed behaviour; this removal calls neither
        /// and only marks and unlinks.
        /// </summary>
        static void Remove(Object o)
        {
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
                g.transform.parent = null;
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            routines.RemoveAll(r => r.owner.destroyed);
        }

        static void Awake(GameObject o)
        {
            o.awake = true;
            foreach (var c in o.components.ToList()) Call(c, "Awake");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine));
            return new Coroutine();
        }

        /// <summary>Calls a method by name, private ones too, with the value when it takes one.</summary>
        internal static void Call(Component target, string method, object value = null)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>
        /// Unity's Instantiate also copies private [SerializeField] fields and gives the copy its
        /// own serialized lists, arrays and plain-class values. Here only public fields that are
        /// not readonly are copied, and each value is shared unless it maps to a cloned object or
        /// component.
        /// </summary>
        internal static Object Clone(Object original, Vector3 position)
        {
            var source = (original as GameObject) ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = CloneTree(source, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (f.IsInitOnly) continue;
                    var v = f.GetValue(pair.Key);
                    f.SetValue(pair.Value, v != null && map.TryGetValue(v, out var mapped) ? mapped : v);
                }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            var all = map.Values.OfType<GameObject>().ToList();
            foreach (var o in all) Awake(o);
            return original is Component c ? (Object)map[c] : copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, false) { awake = true };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var c in source.components.Skip(1))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }
    }
}
