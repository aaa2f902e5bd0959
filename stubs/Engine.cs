// Stand-in for the Unity engine (not Unity itself): time, input, platform, saved preferences,
// resources, sprites, sounds and animators, with only the members that src/ calls. Sounds,
// animator states, logs and quitting are printed so that a run can be read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get { return Host.Step * timeScale; } }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static bool down, up;
        internal static KeyCode key;
        public static Vector3 mousePosition;
        /// <summary>
        /// Only button 0 can report a press in this stub, unlike Unity, which also reports buttons
        /// 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode k) { return key == k && k != KeyCode.None; }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub, unlike Unity, which reports the platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        // The folder that holds Resources/ (the build copies src/Resources beside the program).
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static void Quit() { Host.Print("[quit]"); Host.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print("[log] " + message); }
    }

    // Saved in a plain text file, one "key<TAB>type<TAB>value" a line, written at the end of each
    // frame that changed it.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;
        static bool dirty;

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }
        public static void Flush()
        {
            if (!dirty || file == null) return;
            dirty = false;
            var lines = new List<string>();
            foreach (var kv in values) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(file, lines);
        }
        public static IEnumerable<KeyValuePair<string, string>> All { get { return values; } }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key)
        {
            string v;
            return values.TryGetValue(key, out v) && int.TryParse(v, out int n) ? n : 0;
        }
        public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : ""; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }
        static void Set(string key, string value) { values[key] = value; dirty = true; }
    }

    public class TextAsset : Object
    {
        internal string text;
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        // Looks for dataPath/Resources/<path>.<any extension>; read afresh on every call.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                if (systemTypeInstance == typeof(TextAsset))
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f) };
            // Any type other than TextAsset gives null in this stub, unlike Unity, which loads an
            // asset of the requested type.
            return null;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying;

        public void Play()
        {
            // The pitch is ignored, and isPlaying stays true until the next Play, unlike Unity,
            // where it turns false once the clip ends.
            isPlaying = clip != null;
            Host.Print("[music] " + (clip == null ? "none" : clip.name) + " volume " + volume);
        }
        public void PlayOneShot(AudioClip c)
        {
            Host.Print("[sound] " + (c == null ? "none" : c.name) + (volume == 0f ? " (muted)" : ""));
        }
    }

    // Keeps the state that was last played and the parameters that were set; each state played
    // is printed.
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state = "";
        [NonSerialized] public readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        [NonSerialized] public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        int lastPlayed = -10;

        // Played again each frame, a state is printed once.
        public void Play(string stateName)
        {
            if (state != stateName || lastPlayed < Host.frame - 1) Host.Print("[anim] " + name + ": " + stateName);
            state = stateName;
            lastPlayed = Host.frame;
        }
        /// <summary>
        /// The parameters set here are only stored, unlike Unity, where the animator controller can
        /// change state on them.
        /// </summary>
        public void SetInteger(string id, int value) { ints[id] = value; }
        public void SetBool(string id, bool value) { bools[id] = value; }
    }
}
