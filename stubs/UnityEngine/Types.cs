// Stand-in for Unity's value types and small static services (UnityEngine): plain data, nothing is drawn.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        /// <summary>
        /// Unity prints each coordinate with a fixed number of decimals; this prints the float's
        /// default text.
        /// </summary>
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    public enum KeyCode { Escape, Menu }
    public enum RuntimePlatform { OSXEditor, IPhonePlayer, Android }
    public enum ScreenOrientation { Unknown, Portrait, LandscapeLeft, LandscapeRight }
    public enum iPhoneKeyboardType { Default, EmailAddress }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
        public static int Abs(int i) => System.Math.Abs(i);
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random(1);
        /// <summary>
        /// Unity's Random.value can return 1.0 and is seeded differently each run; this one never
        /// reaches 1 and, seeded with 1, repeats the same sequence.
        /// </summary>
        public static float value => (float)rng.NextDouble();
    }

    public static class Time
    {
        /// <summary>Seconds per frame; the host sets it.</summary>
        public static float deltaTime = 1f / 60f;
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 960;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool runInBackground;
        public static RuntimePlatform platform = RuntimePlatform.OSXEditor;
        public static void LoadLevel(string name) => EngineHost.pendingLevel = name;
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); EngineHost.OpenedUrls.Add(url); }
        public static void Quit() => EngineHost.Quit = true;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        internal static bool mouseDown, released;
        internal static readonly System.Collections.Generic.HashSet<KeyCode> keys = new(), keysDown = new();
        public static bool GetMouseButton(int button) => button == 0 && mouseDown;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    /// <summary>Values live for the life of the process; a missing key reads as 0 or "".</summary>
    public static class PlayerPrefs
    {
        static readonly System.Collections.Generic.Dictionary<string, object> values = new();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : string.Empty;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        /// <summary>Reads an image from the Resources folder shipped beside the assemblies.</summary>
        public static Object Load(string path)
        {
            // Unity returns null when nothing matches and returns each asset as its own type. This
            // returns any match as a Texture2D of one matching file's bytes, and throws if the
            // Resources folder is missing.
            var dir = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources");
            foreach (var file in System.IO.Directory.GetFiles(dir, path + ".*"))
                return new Texture2D { name = path, bytes = System.IO.File.ReadAllBytes(file) };
            return null;
        }
        public static void UnloadUnusedAssets() { }
    }

    public static class iPhoneSettings
    {
        public static void StartLocationServiceUpdates() { }
    }

    public static class iPhoneUtils
    {
        public static void Vibrate() { }
    }

    public class iPhoneKeyboard
    {
        internal static iPhoneKeyboard opened;
        public string text;
        public bool active;
        public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type) => opened = new iPhoneKeyboard { text = text, active = true };
    }

    public class AndroidJavaObject { }
}
