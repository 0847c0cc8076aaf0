// Stand-in for the Unity 4 engine: time, input, application, screen, saved preferences, and the
// components src/ uses. The speaker (AudioSource), console (Debug), renderer (GUI.Label,
// CaptureScreenshot), physics (Rigidbody2D) and the Android ad/share SDK (AndroidJavaObject) only
// print or keep their values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>Frames are a fixed 1/60 s.</summary>
        public static float deltaTime { get { return timeScale / 60f; } }
        public static float unscaledDeltaTime { get { return 1f / 60f; } }
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.Keys.Contains(key); }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static int targetFrameRate = -1;
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get; internal set; }
        public static string persistentDataPath
        {
            // Points to a "persistent" folder beside the program, created on every read, rather
            // than to Unity's per-platform data folder.
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName; }
        }
        public static void Quit() { Engine.QuitRequested = true; }
        /// <summary>
        /// Writes an empty file, where Unity saves a PNG of the screen.
        /// </summary>
        public static void CaptureScreenshot(string filename) { File.WriteAllBytes(filename, new byte[0]); }
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width = 480, height = 800;
        public static float dpi = 96f;
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
        /// <summary>
        /// The fullscreen argument is ignored here, while Unity switches the display mode with it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    /// <summary>Ints in memory, read from and saved to one file in persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] kv = line.Split('=');
                            values[kv[0]] = int.Parse(kv[1]);
                        }
                    }
                }
                return values;
            }
        }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static int GetInt(string key, int defaultValue) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value)); }
    }

    public static class Debug
    {
        public static void LogWarning(object message) { Engine.Print("warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Engine.Print("error: " + message); }
    }

    public static class Profiler
    {
        public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { Engine.Print(text); }
    }
    public class GUIStyleState
    {
        public Color textColor;
    }
    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public void Play() { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) Engine.Print("sound: " + clip.name); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { if (clip != null) Engine.Print("sound: " + clip.name); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 force;
        public void AddForce(Vector2 force) { this.force = this.force + force; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 center;

        Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D && !(b is CircleCollider2D)) return Overlap(b, a);
            Vector3 pa = a.WorldCenter, pb = b.WorldCenter, sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            CircleCollider2D cb = b as CircleCollider2D;
            if (cb != null)
            {
                float rb = cb.radius * Mathf.Max(Mathf.Abs(sb.x), Mathf.Abs(sb.y));
                CircleCollider2D ca = a as CircleCollider2D;
                if (ca != null)
                {
                    float r = ca.radius * Mathf.Max(Mathf.Abs(sa.x), Mathf.Abs(sa.y)) + rb;
                    return (pa.x - pb.x) * (pa.x - pb.x) + (pa.y - pb.y) * (pa.y - pb.y) < r * r;
                }
                Vector2 h = ((BoxCollider2D)a).Half(sa);
                float dx = Mathf.Max(Mathf.Abs(pb.x - pa.x) - h.x, 0f), dy = Mathf.Max(Mathf.Abs(pb.y - pa.y) - h.y, 0f);
                return dx * dx + dy * dy < rb * rb;
            }
            // Boxes here never rotate, in this test and in the circle-box test above, while
            // Unity's BoxCollider2D turns with its transform.
            Vector2 ha = ((BoxCollider2D)a).Half(sa), hb = ((BoxCollider2D)b).Half(sb);
            return Mathf.Abs(pa.x - pb.x) < ha.x + hb.x && Mathf.Abs(pa.y - pb.y) < ha.y + hb.y;
        }
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal Vector2 Half(Vector3 scale) { return new Vector2(size.x * Mathf.Abs(scale.x) / 2f, size.y * Mathf.Abs(scale.y) / 2f); }
    }
    public class BoxCollider : Behaviour
    {
        public bool isTrigger;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.ActiveObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        /// <summary>Orthographic: orthographicSize world units are half the camera's pixel height.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float w = Screen.width * rect.width, h = Screen.height * rect.height, unit = h / (2f * orthographicSize);
            // Camera rotation and perspective are ignored, while Unity also projects rotated and
            // perspective cameras.
            return new Vector3(Screen.width * rect.x + w / 2f + (p.x - c.x) * unit, Screen.height * rect.y + h / 2f + (p.y - c.y) * unit, p.z - c.z);
        }
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { Engine.Print("android: " + methodName + "(" + string.Join(", ", args) + ")"); }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        /// <summary>
        /// The class name and field name are ignored and every call returns a fresh
        /// AndroidJavaObject, so a T it cannot be cast to throws; Unity reads the named Java static
        /// field.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }
    }
}

namespace UnityEngine.Rendering
{
    // Empty: src/ only names this namespace.
    static class Empty { }
}
