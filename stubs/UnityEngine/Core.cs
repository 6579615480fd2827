// Stand-in for Unity's core value types and static services (a plain replacement, not Unity itself):
// only the members the game, the example and the tests call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Gives zero only for an exactly zero length, while Unity also gives zero for lengths
        /// below a small epsilon.
        /// </summary>
        public Vector3 normalized { get { float m = magnitude; return m > 0 ? this / m : zero; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        /// <summary>
        /// t is not clamped, so t = 2 overshoots past b, unlike Unity's Lerp, which clamps t to
        /// 0..1.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>
        /// Can't return max, since NextDouble stays below 1, whereas Unity's float Range includes
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Time
    {
        internal static bool inFixedStep;
        internal static double now;
        public static float timeScale = 1;
        /// <summary>
        /// Each frame counts as 0.02 s scaled by timeScale instead of measured time; inside a fixed
        /// step it is 0.02 s unscaled.
        /// </summary>
        public static float deltaTime => inFixedStep ? 0.02f : 0.02f * timeScale;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed writable fields, where Unity's Screen reports the real size through read-only
        /// properties.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public enum KeyCode
    {
        None, Space, Return, Escape, LeftArrow, RightArrow, UpArrow, DownArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static bool mouseDown, mouseWasDown, mouseUpThisFrame;
        public static Vector3 mousePosition { get; set; }

        public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
        public static void SetMouseButton(int button, bool down) { if (button == 0) mouseDown = down; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUpThisFrame;

        /// <summary>
        /// Only Horizontal, read raw from the arrows or A/D as -1, 0 or 1 with no smoothing; other
        /// names give 0, where Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axis)
        {
            if (axis != "Horizontal") return 0;
            int v = 0;
            if (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D)) v++;
            if (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A)) v--;
            return v;
        }

        internal static void BeginFrame()
        {
            mouseUpThisFrame = mouseWasDown && !mouseDown;
            mouseWasDown = mouseDown;
        }

        internal static void Reset()
        {
            held.Clear();
            mouseDown = mouseWasDown = mouseUpThisFrame = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Unwraps reflection wrappers and prints to standard output instead of logging the
        /// exception itself to Unity's console.
        /// </summary>
        public static void LogException(Exception e)
        {
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.WriteLine("Exception: " + e);
        }
    }

    public static class Application
    {
        static string dataPath = Path.GetFullPath("save");
        public static string persistentDataPath { get => dataPath; internal set { dataPath = value; Directory.CreateDirectory(value); } }
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    /// <summary>Kept in PlayerPrefs.json in persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        internal static void Reload() { store = null; }
        static void Write() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }

        public static int GetInt(string key) => Data.ints.TryGetValue(key, out var v) ? v : 0;
        public static float GetFloat(string key) => Data.floats.TryGetValue(key, out var v) ? v : 0f;
        public static string GetString(string key) => Data.strings.TryGetValue(key, out var v) ? v : "";
        public static void SetInt(string key, int value) { Data.ints[key] = value; Write(); }
        public static void SetFloat(string key, float value) { Data.floats[key] = value; Write(); }
        public static void SetString(string key, string value) { Data.strings[key] = value; Write(); }
        public static void DeleteAll() { store = new Store(); Write(); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) { assets[path] = asset; }
        internal static void Reset() { assets.Clear(); }

        /// <summary>A prefab registered under the path, else a file under the output's Resources/
        /// (a .wav gives an AudioClip named after the file), else null.</summary>
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var found)) return found;
            string wav = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (!File.Exists(wav)) return null;
            var clip = new AudioClip(Path.GetFileNameWithoutExtension(wav));
            assets[path] = clip;
            return clip;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public enum HideFlags { None = 0, DontSave = 52 }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal double resumeAt;
        internal int lastFrame;
        internal bool done;
    }

    [AttributeUsage(AttributeTargets.All)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.All)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.All)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
