// Stand-in for Unity 4's engine API (UnityEngine). Unity itself is not rebuilt: this holds only the
// members the game's scripts call, doing the work they rely on (objects and components, the frame
// loop, SendMessage, coroutines, box-collider raycasts and triggers, rigidbodies, animation and
// audio that record what they play, PlayerPrefs saved to a file, scene loading). Members marked
// "host-only" are not Unity's: they let example/ and the tests play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum QueueMode { CompleteOthers, PlayNow }
    public enum ForceMode { Force, VelocityChange }
    public enum WrapMode { Once, Loop }
    public enum KeyCode { None, Escape }
    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-6f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            return n > 0 ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : identity;
        }

        /// <summary>The rotation whose z axis points along forward, with y as close to world up as it can be.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            if (f.magnitude == 0) return identity;
            var r = Vector3.Cross(Vector3.up, f).normalized;
            if (r.magnitude == 0) r = new Vector3(1, 0, 0);
            var u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z, s;
            if (trace > 0) { s = (float)Math.Sqrt(trace + 1) * 2; return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s); }
            if (r.x > u.y && r.x > f.z) { s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2; return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s); }
            if (u.y > f.z) { s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2; return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s); }
            s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
        public static float Min(float a, float b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Abs(float f) => Math.Abs(f);
        public static float Round(float f) => (float)Math.Round(f);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Ceil(float f) => (float)Math.Ceiling(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        static int seedValue;
        public static int seed { get => seedValue; set { seedValue = value; rng = new System.Random(value); } }
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Time advances only inside Host.Frame, by a fixed frameSeconds per frame times timeScale.
        /// In Unity, the clocks follow how long each real frame took.
        /// </summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        internal static bool held;
        internal static Vector3 position;
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static Vector3 mousePosition => position;
        /// <summary>
        /// Only the left button (0) can ever be held in this stub. Unity also reports the other
        /// mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields fixed at 960x640 unless code assigns them. In Unity they are
        /// read-only and report the real screen or window.
        /// </summary>
        public static int width = 960, height = 640;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        /// <summary>host-only: every error and exception the engine logged since the last reset.</summary>
        public static readonly List<string> errors = new List<string>();
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) { errors.Add(message + ""); Console.Error.WriteLine(message); }
        public static void LogException(Exception e) { errors.Add(e.ToString()); Console.Error.WriteLine(e); }
    }

    public static class WWW
    {
        /// <summary>Form escaping: a space becomes '+', other reserved characters %xx.</summary>
        public static string EscapeURL(string s) => System.Web.HttpUtility.UrlEncode(s ?? "");
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        /// <summary>host-only: the file Save writes and the next start reads.</summary>
        public static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "002_part", "prefs.json");

        internal static void Load()
        {
            prefs.Clear();
            if (!File.Exists(path)) return;
            // Preferences live in a JSON file at path and are read only by Host.Reset, and every
            // JSON number comes back as an int. Unity keeps int, float and string entries apart in
            // the platform's own store.
            foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                prefs[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
        }

        public static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(prefs));
        }

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Loads a texture from the Resources folder beside the program by its path without extension; null when there is none.</summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var asset)) return asset;
            var full = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = System.IO.Path.GetDirectoryName(full);
            var name = System.IO.Path.GetFileName(full);
            // Only a .png beside the program counts, and the texture it yields holds nothing but
            // its name. Unity loads any asset type packed from the project's Resources folders.
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault(f => f.EndsWith(".png")) : null;
            return file == null ? null : loaded[path] = new Texture { name = name };
        }
    }

    public static class Application
    {
        /// <summary>
        /// This is always LinuxPlayer here, whereas Unity reports the platform the player actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>host-only: the pages OpenURL was asked to open, and whether Quit was called.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;

        public static void LoadLevel(string name) => Host.pendingLoad = name;
        public static void LoadLevel(int index) => Host.pendingLoad = Host.SceneName(index) ?? "#" + index;
        /// <summary>
        /// OpenURL only records the address and Quit only sets a flag. Unity opens the page and
        /// closes the player.
        /// </summary>
        public static void OpenURL(string url) => openedURLs.Add(url);
        public static void Quit() => quitRequested = true;

        public static AsyncOperation LoadLevelAsync(string name)
        {
            // Host.Frame raises progress by a fixed 0.3 per frame (0.3, 0.6, 0.9), so with
            // activation allowed the load completes on the third frame. In Unity, progress follows
            // the real loading work.
            var op = new AsyncOperation { scene = name };
            if (Host.HasScene(name)) Host.asyncOps.Add(op);
            return op;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A scene loading in the background: progress stops at 0.9 until allowSceneActivation.</summary>
    public sealed class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal float until;
        internal int frame;
        internal bool done;
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; } = "";

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a ? !b : (bool)b && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = Host.CloneTree(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c) Host.CopyFields(c, (Component)pair.Value, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Host.Wake(clone);
            return original is Component ? map[original] : clone;
        }

        public static void Destroy(Object obj, float t = 0) => Host.pendingDestroys.Add((obj, Time.time + t));

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true, kept, prefab;
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws when assigned a tag that is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();

        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        internal bool inScene => !destroyed && !root.prefab;

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            if (value) Host.Wake(this);
            else foreach (var r in Host.routines) if (!r.owner.gameObject.activeInHierarchy) r.done = true;
        }

        public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            Host.SetSerializedDefaults(c);
            if (!Host.building && inScene && activeInHierarchy) Host.Awake(c);
            return c;
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        /// <summary>Calls the named method on every script of this object, active objects only.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var script in components.OfType<MonoBehaviour>().ToArray())
                {
                    var m = Host.Receiver(script.GetType(), methodName, value);
                    if (m == null) continue;
                    received = true;
                    Host.Invoke(script, m, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.inScene && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public Animation animation => go.animation;
        public AudioSource audio => go.audio;
        public Rigidbody rigidbody => go.rigidbody;
        public Renderer renderer => go.renderer;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine, frame = Host.frame };
            Host.Step(c);
            if (!c.done) Host.routines.Add(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Method(GetType(), methodName, 0).Invoke(this, null));
    }

    public class Transform : Component
    {
        [SerializeField] Vector3 localPos;
        [SerializeField] Quaternion localRot = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        internal Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        /// <summary>Setting the parent keeps the world position and rotation, as in the engine.</summary>
        public Transform parent
        {
            get => parentT;
            set { var p = position; var r = rotation; SetParent(value); position = p; rotation = r; }
        }

        internal void SetParent(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        /// <summary>host-only: the children, in the order they were parented.</summary>
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

        internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(rotation) * (p - position);
            var s = lossyScale;
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }
    }

    /// <summary>A perspective camera looking along its transform's forward axis.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Host.Components().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        float Tan => (float)Math.Tan(fieldOfView * Math.PI / 360);
        float Aspect => Screen.width / (float)Screen.height;

        /// <summary>
        /// The ray starts at the camera's position. Unity starts it on the near clipping plane,
        /// though the direction through the pixel is the same.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.rotation * new Vector3(
            (2 * p.x / Screen.width - 1) * Tan * Aspect, (2 * p.y / Screen.height - 1) * Tan, 1));

        /// <summary>host-only: the screen point (pixels, z = depth) where a world point shows.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / l.z / (Tan * Aspect) + 1) / 2 * Screen.width, (l.y / l.z / Tan + 1) / 2 * Screen.height, l.z);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal Vector3 Min => center - size / 2;
        internal Vector3 Max => center + size / 2;

        /// <summary>The distance along the ray to this (possibly rotated) box, or -1 when it misses or starts inside it.</summary>
        internal float Intersect(Ray ray)
        {
            var o = transform.InverseTransformPoint(ray.origin);
            var d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { Min.x, Min.y, Min.z }, maxs = { Max.x, Max.y, Max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f) { if (os[i] < mins[i] || os[i] > maxs[i]) return -1; continue; }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near > far || near < 0 ? -1 : near;
        }

        /// <summary>The world-space box around this collider's corners.</summary>
        internal (Vector3 min, Vector3 max) Bounds()
        {
            var lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var hi = -lo;
            for (int i = 0; i < 8; i++)
            {
                var p = transform.TransformPoint(new Vector3((i & 1) == 0 ? Min.x : Max.x, (i & 2) == 0 ? Min.y : Max.y, (i & 4) == 0 ? Min.z : Max.z));
                lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
                hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
            }
            return (lo, hi);
        }
    }

    public static class Physics
    {
        /// <summary>The nearest active collider along the ray within distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = default;
            foreach (var c in Host.Colliders())
            {
                float t = c.Intersect(ray);
                if (t >= 0 && t <= distance && (!hit.collider || t < hit.distance)) hit = new RaycastHit { collider = c, distance = t };
            }
            return hit.collider;
        }
    }

    /// <summary>Velocity and drag integrate into the position each frame; there is no gravity.</summary>
    public class Rigidbody : Component
    {
        /// <summary>
        /// Bodies move once per rendered frame and never collide. Unity steps physics at a fixed
        /// timestep and resolves contacts.
        /// </summary>
        public Vector3 velocity;
        public float drag;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.VelocityChange ? force : force * (Time.deltaTime / mass);
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        Material own;
        public Material material { get => own ?? (own = new Material()); set => own = value; }
    }

    public class AnimationClip : Object
    {
        public float length = 1;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1, time;
        internal AnimationClip clip;
    }

    /// <summary>Plays clips by name; a clip that does not loop ends after its length, then a queued one starts.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        [SerializeField] AnimationClip[] clips = new AnimationClip[0];
        [SerializeField] string[] clipNames = new string[0];
        Dictionary<string, AnimationState> states;
        AnimationState current;
        readonly List<AnimationState> queue = new List<AnimationState>();
        /// <summary>host-only: the name of every clip this animation started, in order.</summary>
        [NonSerialized] public readonly List<string> played = new List<string>();

        Dictionary<string, AnimationState> States => states ?? (states = clips.Select((c, i) => new AnimationState { name = clipNames[i], clip = c }).ToDictionary(s => s.name));

        public void AddClip(AnimationClip clip, string newName)
        {
            clips = clips.Append(clip).ToArray();
            clipNames = clipNames.Append(newName).ToArray();
            states = null;
            if (this.clip == null) this.clip = clip;
        }

        public AnimationState this[string name] => States.TryGetValue(name, out var s) ? s : null;

        public bool Play() => clip != null && Play(clip.name);

        public bool Play(string name)
        {
            var s = this[name];
            if (s == null) return false;
            queue.Clear();
            current = s;
            s.time = 0;
            played.Add(name);
            return true;
        }

        public void Stop() { current = null; queue.Clear(); }

        public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode mode)
        {
            var s = this[name];
            if (s == null) return null;
            // fadeLength is ignored: PlayNow, or an idle animation, switches at once, with no
            // blending as in Unity.
            if (mode == QueueMode.PlayNow || current == null) Play(name);
            else queue.Add(s);
            return s;
        }

        /// <summary>
        /// Playing only advances a time and records names. No curve is sampled, so unlike Unity,
        /// nothing on the object moves.
        /// </summary>
        internal void Tick(float dt)
        {
            if (current == null) return;
            current.time += dt * current.speed;
            if (current.clip.wrapMode == WrapMode.Loop || Math.Abs(current.time) < current.clip.length) return;
            current = null;
            if (queue.Count == 0) return;
            current = queue[0];
            queue.RemoveAt(0);
            current.time = 0;
            played.Add(current.name);
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    /// <summary>Plays its clip in real time at its pitch; records every clip it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] float t;
        /// <summary>host-only: the clips Play and PlayOneShot were asked to play, and those played at a point.</summary>
        [NonSerialized] public readonly List<AudioClip> played = new List<AudioClip>();
        public static readonly List<AudioClip> playedAtPoint = new List<AudioClip>();

        public float time { get => t; set => t = value; }
        public bool isPlaying => playing;

        public void Play() { playing = clip != null; played.Add(clip); }
        public void Stop() { playing = false; t = 0; }
        /// <summary>
        /// volumeScale is ignored and nothing sounds; the clip is only recorded. Unlike in Unity,
        /// isPlaying and time do not change.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
        /// <summary>
        /// Only the clip is recorded. Unity creates a temporary object with an AudioSource that
        /// plays the clip at the position and then destroys itself.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => playedAtPoint.Add(clip);

        internal void Tick(float dt)
        {
            if (!playing) return;
            t += dt * pitch;
            if (t < clip.length) return;
            if (loop) t %= clip.length;
            else Stop();
        }
    }

    /// <summary>
    /// host-only: the engine's side. It keeps the scene's objects, runs frames (Start, physics and
    /// triggers, Update, animation and audio, coroutines, scene loads, destroys), passes input,
    /// builds the scenes the host registered, and resets everything between runs.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        internal static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        internal static string pendingLoad;
        internal static bool building;
        internal static int frame;
        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> receivers = new Dictionary<(Type, string, Type), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static double time, realtime;

        /// <summary>Seconds of real time one frame takes.</summary>
        public static float frameSeconds = 0.02f;

        /// <summary>Empties the scene and the scene list, zeroes the clocks and input, and reads the preferences from prefsPath.</summary>
        public static void Reset(string prefsPath)
        {
            objects.Clear(); routines.Clear(); asyncOps.Clear(); pendingDestroys.Clear(); scenes.Clear(); touching.Clear();
            pendingLoad = null; frame = 0; time = realtime = 0; frameSeconds = 0.02f;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0; Time.timeScale = 1;
            Input.held = false; Input.position = Vector3.zero; Input.keysUp.Clear();
            Screen.orientation = ScreenOrientation.LandscapeLeft; Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Application.openedURLs.Clear(); Application.quitRequested = false; Application.loadedLevel = -1; Application.loadedLevelName = "";
            AudioSource.playedAtPoint.Clear(); Debug.errors.Clear();
            PlayerPrefs.path = prefsPath;
            PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, int index, Action build) => scenes[name] = (index, build);

        /// <summary>Whether a scene is registered under the name; logs the engine's error when it is not.</summary>
        internal static bool HasScene(string name)
        {
            if (name != null && scenes.ContainsKey(name)) return true;
            Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        internal static string SceneName(int index) => scenes.FirstOrDefault(s => s.Value.index == index).Key;

        /// <summary>Loads a registered scene now, as the engine does at start.</summary>
        public static void LoadScene(string name) => Load(name);

        /// <summary>Makes objects as a scene does: Awake runs once all of them are made and wired.</summary>
        public static void Build(Action build)
        {
            int first = objects.Count;
            building = true;
            try { build(); } finally { building = false; }
            foreach (var o in objects.Skip(first).ToArray()) Wake(o);
        }

        /// <summary>Keeps an object and its children out of the scene, as a prefab, until instantiated.</summary>
        public static T Prefab<T>(T obj) where T : Object
        {
            (obj as GameObject ?? (obj as Component).gameObject).prefab = true;
            return obj;
        }

        public static void Press(Vector2 at) { Input.held = true; Input.position = at; }
        public static void Move(Vector2 to) => Input.position = to;
        public static void Release() => Input.held = false;
        public static void ReleaseKey(KeyCode key) => Input.keysUp.Add(key);

        /// <summary>Presses, runs a frame, releases and runs a frame.</summary>
        public static void Tap(Vector2 at) { Press(at); Frame(); Release(); Frame(); }

        /// <summary>Tells every script that the application was paused or resumed.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var o in Live().ToArray()) o.SendMessage("OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameSeconds); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            realtime += frameSeconds;
            time += frameSeconds * Time.timeScale;
            Time.realtimeSinceStartup = (float)realtime;
            Time.time = (float)time;
            Time.deltaTime = frameSeconds * Time.timeScale;

            foreach (var s in Scripts().Where(s => s.awoken && s.enabled && !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
            foreach (var body in Components().OfType<Rigidbody>().ToArray())
            {
                body.transform.position += body.velocity * Time.deltaTime;
                body.velocity *= Mathf.Clamp01(1 - body.drag * Time.deltaTime);
            }
            Triggers();
            foreach (var s in Scripts().Where(s => s.started && s.enabled))
                if (s.gameObject.activeInHierarchy && s) Call(s, "Update");
            foreach (var c in Components().ToArray())
            {
                if (c is Animation a && a.enabled) a.Tick(Time.deltaTime);
                if (c is AudioSource au && au.enabled) au.Tick(frameSeconds);
            }
            foreach (var c in routines.ToArray())
            {
                if (c.done || c.frame >= frame) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c)) Step(c);
            }
            routines.RemoveAll(c => c.done);
            foreach (var op in asyncOps.ToArray())
            {
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.allowSceneActivation && op.progress >= 0.9f) { asyncOps.Remove(op); pendingLoad = op.scene; op.isDone = true; op.progress = 1; }
            }
            foreach (var d in pendingDestroys.Where(d => d.at <= Time.time).ToArray())
            {
                pendingDestroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingLoad != null) { var name = pendingLoad; pendingLoad = null; Load(name); }
            Input.keysUp.Clear();
        }

        static void Load(string name)
        {
            if (!HasScene(name)) return;
            var scene = scenes[name];
            var survivors = objects.Where(o => o.transform.parent == null && o.kept).ToArray();
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToArray()) DestroyNow(o);
            Application.loadedLevel = scene.index;
            Application.loadedLevelName = name;
            Build(scene.build);
            foreach (var o in survivors) o.SendMessage("OnLevelWasLoaded", scene.index, SendMessageOptions.DontRequireReceiver);
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(o => o.inScene && o.activeInHierarchy);

        internal static IEnumerable<Component> Components() => Live().SelectMany(o => o.components);
        internal static IEnumerable<BoxCollider> Colliders() => Components().OfType<BoxCollider>().Where(c => c.enabled);
        static MonoBehaviour[] Scripts() => Components().OfType<MonoBehaviour>().ToArray();

        static void Triggers()
        {
            var colliders = Colliders().ToArray();
            var boxes = colliders.Select(c => c.Bounds()).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    // A pair sends trigger messages whenever one collider is a trigger, even with
                    // no Rigidbody on either object. Unity sends them only when at least one of
                    // the two has a Rigidbody.
                    if (!colliders[i].isTrigger && !colliders[j].isTrigger) continue;
                    var (a, b) = (boxes[i], boxes[j]);
                    // Overlap is tested on world axis-aligned boxes around each collider, so
                    // rotated boxes can touch here when their real volumes do not. Unity tests the
                    // actual shapes.
                    if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y || a.min.z > b.max.z || b.min.z > a.max.z) continue;
                    var pair = (colliders[i], colliders[j]);
                    now.Add(pair);
                    if (!touching.Contains(pair)) Touch(pair, "OnTriggerEnter");
                }
            foreach (var pair in touching.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
                Touch(pair, "OnTriggerExit");
            touching = now;
        }

        static void Touch((Collider a, Collider b) pair, string message)
        {
            pair.a.SendMessage(message, pair.b, SendMessageOptions.DontRequireReceiver);
            pair.b.SendMessage(message, pair.a, SendMessageOptions.DontRequireReceiver);
        }

        static bool Ready(Coroutine c) => c.waitFor switch
        {
            WaitForSeconds _ => Time.time >= c.until,
            AsyncOperation op => op.isDone,
            Coroutine other => other.done,
            _ => true,
        };

        /// <summary>Runs a coroutine to its next yield.</summary>
        internal static void Step(Coroutine c)
        {
            c.frame = frame;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Debug.LogException(e); return; }
            c.waitFor = c.routine.Current;
            if (c.waitFor is WaitForSeconds w) c.until = Time.time + w.seconds;
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out var m))
                methods[(type, name, parameters)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters && !x.IsGenericMethod);
            return m;
        }

        /// <summary>The method SendMessage calls: one whose parameter takes the value, else a parameterless one.</summary>
        internal static MethodInfo Receiver(Type type, string name, object value)
        {
            var key = (type, name, value?.GetType());
            if (!receivers.TryGetValue(key, out var m)) receivers[key] = m = FindReceiver(type, name, value);
            return m;
        }

        static MethodInfo FindReceiver(Type type, string name, object value)
        {
            var one = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 1 && (value == null
                    ? !m.GetParameters()[0].ParameterType.IsValueType
                    : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            var none = Method(type, name, 0);
            return value == null ? none ?? one : one ?? none;
        }

        static void Call(MonoBehaviour s, string name)
        {
            var m = Method(s.GetType(), name, 0);
            if (m != null) Invoke(s, m, null);
        }

        /// <summary>Calls a script's method as the engine does: an IEnumerator result runs as a coroutine, an exception is logged.</summary>
        internal static void Invoke(MonoBehaviour s, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(s, args) is IEnumerator routine) s.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour s && !s.awoken)
            {
                s.awoken = true;
                Call(s, "Awake");
            }
        }

        internal static void Wake(GameObject o)
        {
            if (building || !o.inScene || !o.activeInHierarchy) return;
            foreach (var c in o.components.ToArray()) Awake(c);
            foreach (var child in o.transform.children.ToArray()) Wake(child.gameObject);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject o)
            {
                foreach (var child in o.transform.children.ToArray()) DestroyNow(child.gameObject);
                o.transform.SetParent(null);
                objects.Remove(o);
                foreach (var c in o.components) c.destroyed = true;
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
            obj.destroyed = true;
            foreach (var r in routines) if (!r.owner) r.done = true;
        }

        internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { activeFlag = source.activeFlag, tag = source.tag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            copy.transform.SetParent(parent);
            foreach (var child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        /// <summary>Serialized strings and arrays are never null in the engine: they start empty.</summary>
        internal static void SetSerializedDefaults(Component c)
        {
            foreach (var f in SerializedFields(c.GetType()))
                if (f.GetValue(c) == null)
                {
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
        }

        /// <summary>Copies serialized fields into a clone; references to the copied object's own parts point at the clone's.</summary>
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (!(value is Array a)) return value;
            var b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
            return b;
        }
    }
}
