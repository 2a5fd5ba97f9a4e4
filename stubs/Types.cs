// Stand-in for the Unity engine's value types, services and components: not the engine, only
// the members that the game's scripts and the example call. Nothing is drawn or heard: a sound
// is printed, a cursor, colour or animation state is only kept.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Vector2
    {
        public float x, y;

        public static Vector2 zero { get { return new Vector2(); } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color clear { get { return new Color(0, 0, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color magenta { get { return new Color(1, 0, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }

        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && this == c; }
        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }

        /// <summary>The name of a named colour, else its four values.</summary>
        public override string ToString()
        {
            Color self = this;
            // This names a colour whose values match one of the static colours, such as red, where
            // Unity prints RGBA with three decimals.
            string named = typeof(Color).GetProperties().FirstOrDefault(p => p.PropertyType == typeof(Color) && (Color)p.GetValue(null) == self)?.Name;
            return named ?? string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>From min up to max - 1; min when max is not above min.</summary>
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float fixedTime;
    }

    public enum KeyCode { None, Alpha1, Alpha2, Alpha3, Keypad1, Keypad2, Keypad3 }

    public static class Input
    {
        internal static KeyCode? pressed;

        public static bool GetKeyDown(KeyCode key) { return pressed == key; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        /// <summary>Hands a prefab to Resources under its path (the example's part).</summary>
        public static void Add(string path, Object prefab) { prefabs[path] = prefab; }

        /// <summary>
        /// Only prefabs handed to Add can be found, unlike Unity, which loads assets from the
        /// project's Resources folders.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            return prefabs.TryGetValue(path, out Object o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }
    }

    /// <summary>Kept in a small file of key=value lines, so that values outlive a run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0]) {
                string[] pair = line.Split('=');
                values[pair[0]] = int.Parse(pair[1]);
            }
        }

        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }

        /// <summary>
        /// Every SetInt writes the whole file at once, while Unity writes PlayerPrefs to disk on
        /// quit or on Save.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        /// <summary>The texture shown; null for the system cursor.</summary>
        public static Texture2D current;

        /// <summary>
        /// Hotspot and mode are ignored; only the texture is kept, so that Print can name it.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { current = texture; }
    }

    public class Texture2D : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip?.name + " at pitch " + pitch.ToString("0.00", CultureInfo.InvariantCulture));
        }

        public void Play() { PlayOneShot(clip); }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public int cullingMask = -1;
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    /// <summary>Plays nothing: a trigger or parameter named in states leads to that state.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, string> states = new Dictionary<string, string>();
        public string state = "idle";

        /// <summary>
        /// The value is ignored and the name is used as a trigger, unlike Unity, where SetInteger
        /// sets an int parameter.
        /// </summary>
        public void SetInteger(string name, int value) { SetTrigger(name); }

        public void SetTrigger(string name) { state = states.TryGetValue(name, out string s) ? s : state; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return state == name; }
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public bool isStopped { get { return !isPlaying; } }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log: " + message); }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class MissingComponentException : UnityException
    {
        public MissingComponentException(string message) : base(message) { }
    }
}
