// Stand-in for the Unity 5 engine: only the members that the scripts call, plus Engine, which lets a
// host load scenes, feed input and run frames. Nothing is rendered: GUI draws are recorded, and what
// the engine would show or play is printed, one line each.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>The host's side: scenes by name, the frame loop and this frame's input and draws.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<GUI.Draw> Draws = new List<GUI.Draw>();
        public static Vector2? Tap;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static string pendingLevel;
        static List<IEnumerator> coroutines = new List<IEnumerator>();
        static HashSet<Component> started = new HashSet<Component>();

        /// <summary>
        /// Unlike Unity, which calls Awake when a component is added or its scene loads, this stub
        /// calls Awake and Start for new components on the next Frame, and OnGUI runs once a frame
        /// rather than once for each GUI event.
        /// </summary>
        public static void Frame()
        {
            Draws.Clear();
            if (pendingLevel != null) LoadPending();
            // null and WWW resume on the frame after the one that yielded them
            var earlier = coroutines.ToList();
            var fresh = Components().Where(c => !started.Contains(c)).ToList();
            started.UnionWith(fresh);
            foreach (var c in fresh) Call(c, "Awake");
            foreach (var c in fresh)
                if (Call(c, "Start") is IEnumerator e) Run(e);
            foreach (var c in Components()) Call(c, "Update");
            Resume(earlier, w => w == null || w is WWW);
            foreach (var c in Components()) Call(c, "OnGUI");
            Resume(coroutines, w => w is WaitForEndOfFrame);
            Tap = null;
            Input.touches = new Touch[0];
            Time.frameCount++;
        }

        static void LoadPending()
        {
            string name = pendingLevel;
            pendingLevel = null;
            if (!Scenes.TryGetValue(name, out var build))
            {
                Console.WriteLine("level: no scene named " + name);
                return;
            }
            foreach (var c in Components()) Call(c, "OnDestroy");
            objects = new List<GameObject>();
            coroutines.Clear();
            started.Clear();
            Console.WriteLine("level: loaded " + name);
            build();
        }

        internal static IEnumerable<Component> Components() => objects.ToList().SelectMany(o => o.components.ToList());

        static object Call(Component c, string method) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(c, null);

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
        }

        static void Resume(List<IEnumerator> among, Func<object, bool> due)
        {
            foreach (var routine in among.Where(r => coroutines.Contains(r) && due(r.Current)).ToList())
            {
                coroutines.Remove(routine);
                Run(routine);
            }
        }
    }

    public class Object
    {
        public string name;

        public static T[] FindObjectsOfType<T>() => Engine.Components().OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Finds an object of that name, earliest created first; Unity's Find skips inactive
        /// objects, which this stub does not model.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() =>
            transform.Tree().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        readonly List<Transform> children = new List<Transform>();
        Transform mParent;

        public Transform parent
        {
            get { return mParent; }
            // Unity's parent setter keeps the world position by changing the local values; this
            // one leaves localPosition, localRotation and localScale as they were.
            set { mParent?.children.Remove(this); mParent = value; value?.children.Add(this); }
        }

        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.SelectMany(c => c.Tree()));
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    }

    public class WaitForEndOfFrame { }

    public class GUISkin : Object { }
    public class TextAsset : Object
    {
        public readonly string text;
        public TextAsset(string text) { this.text = text; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // The renderer is a stand-in: the screen reads back blank.
        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>A valid PNG of the texture: 8-bit RGB, all pixels black.</summary>
        public byte[] EncodeToPNG()
        {
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Fastest))
                z.Write(new byte[(width * 3 + 1) * height]);
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(body);
            BinaryPrimitives.WriteUInt32BigEndian(number, System.IO.Hashing.Crc32.HashToUInt32(body));
            png.Write(number);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360, s = Math.Sin(half);
            double length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            return new Quaternion((float)(axis.x * s / length), (float)(axis.y * s / length), (float)(axis.z * s / length), (float)Math.Cos(half));
        }

        // Unity's order: about Z, then X, then Y.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, z, w);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 center => new Vector2(x + width / 2, y + height / 2);
        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0}, y:{1}, width:{2}, height:{3})", x, y, width, height);
    }

    /// <summary>Stand-in for the GUI matrix: it keeps only the rotation, in degrees.</summary>
    public struct Matrix4x4
    {
        public float rotation;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Time
    {
        public static int frameCount;
        /// <summary>
        /// Fixed at one sixtieth of a second however long the frame took, unlike Unity, where it is
        /// the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum ScaleMode { StretchToFill }

    public static class GUI
    {
        /// <summary>One draw of a frame: what kind, its text or texture, where, and turned how far.</summary>
        public record Draw(string kind, string content, Rect rect, float rotation);

        public static GUISkin skin;
        public static Matrix4x4 matrix;

        static bool Record(string kind, string content, Rect rect)
        {
            Engine.Draws.Add(new Draw(kind, content, rect, matrix.rotation));
            return Engine.Tap.HasValue && rect.Contains(Engine.Tap.Value);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0) =>
            Record("texture", image?.name, position);

        public static bool Button(Rect position, Texture image) => Record("button", image?.name, position);
        public static bool Button(Rect position, string text) => Record("button", text, position);
        public static void Label(Rect position, string text) => Record("label", text, position);
    }

    public static class GUIUtility
    {
        /// <summary>
        /// The pivot is ignored and only the angle is added to the kept rotation, where Unity turns
        /// the whole GUI matrix about that point.
        /// </summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.matrix.rotation += angle;
    }

    public static class Resources
    {
        // No skins ship, so every load finds nothing and the default skin stays.
        public static Object Load(string path) => null;
        public static void UnloadUnusedAssets() { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only, so values do not outlive the process, unlike Unity, which saves
        /// them to disk.
        /// </summary>
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public static class Application
    {
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;

        // Both load at the start of the next frame.
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        public static void LoadLevelAsync(string name) => Engine.pendingLevel = name;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; Console.WriteLine("audio: " + name + " plays"); }
        public void Stop() { isPlaying = false; Console.WriteLine("audio: " + name + " stops"); }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string clip;

        /// <summary>
        /// Any name gives a state, created on first use, whereas Unity returns null for a name with
        /// no clip.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();

        /// <summary>
        /// Always reports success, even for a clip the object lacks; Unity returns false when it
        /// cannot play the animation.
        /// </summary>
        public bool Play(string animation)
        {
            clip = animation;
            Console.WriteLine("animation: " + name + " plays " + animation);
            return true;
        }
    }

    /// <summary>Downloads its URL at once: text is what the server sent, error is null unless that failed.</summary>
    public class WWW : IDisposable
    {
        public readonly string text = "", error;

        /// <summary>
        /// Unlike Unity, whose WWW downloads in the background, this constructor blocks until the
        /// response or a ten-second timeout; a refused connection or timeout leaves its message in
        /// error and text empty.
        /// </summary>
        public WWW(string url)
        {
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            try
            {
                using var response = client.GetAsync(url).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException) { error = e.Message; }
        }

        // Nothing is held once the constructor returns.
        public void Dispose() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
