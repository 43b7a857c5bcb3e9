// Stand-in for the Unity engine: only the types and members the game's scripts call, doing plain
// work without rendering. The frame loop that drives them is Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        string m_name = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }
        internal virtual bool IsDestroyed { get { return destroyed; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.IsDestroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) { return !a && !b; }
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>
        /// Only a GameObject can be copied here: passing a component throws an
        /// InvalidCastException, while Unity copies the component's whole object and returns the
        /// copied component.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone((GameObject)original);
            copy.transform.position = position;
            return copy;
        }
        public static void Destroy(Object obj) { Engine.DestroyNow(obj); }
        public static void Destroy(Object obj, float t) { Engine.DestroyLater(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool m_active = true;
        public Transform transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.Register(this);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform)) { AddComponent(t); }
            }
        }
        internal GameObject(string name, bool active) { this.name = name; m_active = active; }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy { get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { m_active = value; }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T) { return c as T; }
            }
            return null;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Engine.Added(c);
            return c;
        }

        /// <summary>
        /// Only an exact object name matches here, whereas Unity also walks the hierarchy when the
        /// name holds a slash, as in "Parent/Child".
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go && go.name == name && go.activeInHierarchy) { return go; }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool IsDestroyed { get { return destroyed || gameObject.destroyed; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        /// <summary>
        /// Inactive children are collected too, unlike Unity, whose version without an
        /// includeInactive argument skips inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, List<T> found) where T : class
        {
            foreach (Component c in t.gameObject.components)
            {
                if (c is T) { found.Add(c as T); }
            }
            for (int i = 0; i < t.childCount; i++) { Collect(t.GetChild(i), found); }
        }

        /// <summary>Points a copied component's references into the copied hierarchy.</summary>
        internal virtual void Cloned(Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    Object v = f.GetValue(this) as Object;
                    if (!ReferenceEquals(v, null) && map.ContainsKey(v)) { f.SetValue(this, map[v]); }
                }
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public class Transform : Component
    {
        Transform m_parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // World position here is the sum of the parents' local positions, whereas Unity also
            // applies each parent's scale and rotation. A child at local (1, 0, 0) under a parent
            // at (2, 0, 0) with scale 2 is at (3, 0, 0) here but at (4, 0, 0) in Unity.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }
        public Transform parent { get { return m_parent; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (m_parent != null) { m_parent.children.Remove(this); }
            m_parent = newParent;
            if (newParent != null) { newParent.children.Add(this); }
            position = world;
        }

        internal override void Cloned(Dictionary<Object, Object> map)
        {
            children = new List<Transform>();
            if (m_parent != null && map.ContainsKey(m_parent))
            {
                m_parent = (Transform)map[m_parent];
                m_parent.children.Add(this);
            }
            else
            {
                m_parent = null;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        /// <summary>
        /// Equality compares the floats exactly, whereas Unity treats vectors that differ by a tiny
        /// rounding amount as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>
        /// Exact comparison, as for Vector2, where Unity allows a tiny tolerance.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    /// <summary>Rotation is not modelled: the scripts only pass identity.</summary>
    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so the result never quite reaches max, while Unity's float
        /// Range includes both ends.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape, Mouse0 }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 whatever the display, unlike Unity, which reports the
        /// real screen or window.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int targetFrameRate;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void OpenURL(string url) { Engine.Print("OpenURL: " + url); }
        public static void Quit()
        {
            Engine.quit = true;
            Engine.Print("Application.Quit");
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, whereas Unity writes
        /// them to device storage so that they survive a restart.
        /// </summary>
        internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : string.Empty; }
        public static void SetString(string key, string value) { prefs[key] = value; }
    }

    public static class SystemInfo
    {
        /// <summary>Derived from the machine's name; a test may set another device.</summary>
        public static string deviceUniqueIdentifier = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class Resources
    {
        /// <summary>
        /// The call collects garbage at once and returns null, whereas Unity returns an
        /// AsyncOperation that a coroutine can yield on.
        /// </summary>
        public static object UnloadUnusedAssets()
        {
            GC.Collect();
            return null;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, while in Unity it turns false by itself once
        /// the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Engine.Print("sound: " + name);
        }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>An orthographic camera looking at its own x and y.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3(transform.position.x + (p.x / Screen.width * 2 - 1) * halfWidth, transform.position.y + (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool isPlayback { get; private set; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void StartPlayback() { isPlayback = true; }
        public void StopPlayback() { isPlayback = false; }
        internal override void Cloned(Dictionary<Object, Object> map) { bools = new Dictionary<string, bool>(bools); }
    }

    /// <summary>A box: size and offset around the object's position.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        /// <summary>
        /// Every collider starts as a trigger here, while Unity's Collider2D defaults isTrigger to
        /// false.
        /// </summary>
        public bool isTrigger = true;

        internal bool Overlaps(Collider2D o)
        {
            Vector2 a = (Vector2)transform.position + offset, b = (Vector2)o.transform.position + o.offset;
            return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && Math.Abs(a.y - b.y) * 2 < size.y + o.size.y;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        /// <summary>
        /// The velocity changes at once by force times 0.02 divided by mass, so a force of (0, 100)
        /// on mass 1 adds (0, 2). Unity applies a force during the next physics step instead.
        /// </summary>
        public void AddForce(Vector2 force) { velocity = velocity + force * (0.02f / mass); }
    }

    public class PhysicsMaterial2D : Object
    {
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
        }
    }

    /// <summary>A finished request: the constructor blocks until the answer is in.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string error;
        public byte[] bytes = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData)
        {
            try
            {
                HttpResponseMessage r = postData == null ? client.GetAsync(url).Result : client.PostAsync(url, new ByteArrayContent(postData)).Result;
                bytes = r.Content.ReadAsByteArrayAsync().Result;
                if (!r.IsSuccessStatusCode) { error = (int)r.StatusCode + " " + r.ReasonPhrase; }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        /// <summary>The image's size is read from a PNG header; the pixels are not decoded.</summary>
        public Texture2D texture
        {
            get
            {
                bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
                return new Texture2D(png ? ReadInt(16) : 8, png ? ReadInt(20) : 8);
            }
        }
        int ReadInt(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }
    }

    /// <summary>Achievements and leaderboards: each report is recorded, printed and succeeds.</summary>
    public static class Social
    {
        public static List<string> reports = new List<string>();
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Report("achievement " + achievementID + " " + progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Report("score " + score + " " + board, callback); }
        static void Report(string line, Action<bool> callback)
        {
            reports.Add(line);
            Engine.Print("social: " + line);
            callback(true);
        }
    }
}
