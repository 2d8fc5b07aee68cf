// Stand-in for the Unity engine: only the members the game's scripts call. It draws nothing and
// simulates no physics; Host.cs runs its frames, input, reported collisions and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right => new Vector3(1, 0, 0);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion { public static Quaternion identity => new Quaternion(); }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// The cast means only a GameObject can be destroyed in this stub; Unity also accepts a
        /// component and removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => Host.doomed.Add((GameObject) obj);

        public static void Destroy(Object obj, float t) => Host.Run((GameObject) obj, DestroyLater(obj, t));

        static IEnumerator DestroyLater(Object obj, float t) { yield return new WaitForSeconds(t); Destroy(obj); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = ((GameObject) original).Copy(original.name + "(Clone)");
            copy.transform.position = position;
            Host.Print("created " + copy.name + " at " + position);
            Host.Broadcast(copy, "Awake");
            return copy;
        }

        internal Object Clone() => (Object) MemberwiseClone();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; transform = new Transform { gameObject = this }; Host.scene.Add(this); }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (!Host.loading && activeInHierarchy && Host.scene.Contains(this)) Host.Send(component, "Awake");
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public T GetComponent<T>() where T : Component => (T) GetComponent(typeof(T));

        /// <summary>
        /// This stub only sets the flag and prints; Unity also calls OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; Host.Print(name + (value ? " shown" : " hidden")); }

        public void BroadcastMessage(string methodName) => Host.Broadcast(this, methodName);

        internal GameObject Copy(string copyName)
        {
            var copy = new GameObject(copyName) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            foreach (var c in components) { var k = (Component) c.Clone(); k.gameObject = copy; copy.components.Add(k); }
            foreach (var child in transform.children) child.gameObject.Copy(child.name).transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Rigidbody2D rigidbody2D => gameObject.GetComponent<Rigidbody2D>();
        public override string name { get => gameObject.name; set => gameObject.name = value; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => StartCoroutine(Repeat(methodName, time, -1));

        public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

        public void StartCoroutine(IEnumerator routine) => Host.Run(gameObject, routine);

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Host.Send(this, methodName);
                if (repeatRate < 0) yield break;
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// This is a plain field that ignores the parent, unlike Unity, where position is a
        /// property and moving a parent moves its children.
        /// </summary>
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            if (target == null) return;
            float x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
            float length = MathF.Sqrt(x * x + y * y + z * z);
            var direction = length == 0 ? forward : new Vector3(x / length, y / length, z / length);
            if (direction.Equals(forward)) return;
            forward = direction;
            Host.Print(name + " looks at " + target.name);
        }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// The ray's origin is the screen point itself, unlike Unity, which casts from the camera
        /// through that point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position };
    }

    public struct Ray { public Vector3 origin; }

    public struct RaycastHit { public Transform transform; public BoxCollider collider; }

    public class BoxCollider : Component { public Vector3 size = new Vector3(1, 1, 1); }

    public static class Physics
    {
        /// <summary>Hits the nearest (smallest z) active box collider under the ray's screen point.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // Only x and y are tested and the smallest z wins, unlike Unity, which traces the ray
            // through 3D space.
            var box = Host.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BoxCollider>())
                .Where(b => b != null && Math.Abs(ray.origin.x - b.transform.position.x) <= b.size.x / 2 && Math.Abs(ray.origin.y - b.transform.position.y) <= b.size.y / 2)
                .OrderBy(b => b.transform.position.z).FirstOrDefault();
            hitInfo = new RaycastHit { collider = box, transform = box?.transform };
            return box != null;
        }
    }

    public class Rigidbody2D : Component
    {
        public void AddForce(Vector2 force) => Host.Print(name + " pushed by " + (Vector3) force);
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Collider2D : Component { }

    public class Animator : Component
    {
        public void SetBool(string flag, bool value) => Host.Print(name + " animation " + flag + " = " + value);
    }

    public class AudioSource : Component
    {
        public void Play() => Host.Print("sound " + name);
    }

    public class TextMesh : Component
    {
        string shown;
        public string text { get => shown; set { shown = value; Host.Print(name + " text: " + value.Replace("\n", " ")); } }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Host.nextLevel = name;
        public static void OpenURL(string url) => Host.Print("open URL " + url);
        public static void Quit() { Host.quit = true; Host.Print("quit"); }
    }

    /// <summary>Stand-in for the platform's sign-in and leaderboard service: it shows nothing.</summary>
    public static class Social
    {
        public static void ShowLeaderboardUI() => Host.Print("leaderboards asked for (no sign-in service here)");
    }

    public enum TouchPhase { Began }

    public enum KeyCode { Escape }

    public struct Touch { public Vector2 position; public TouchPhase phase; }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static bool mouseDown, escape;
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random numbers = new System.Random();
        /// <summary>
        /// The float max is never returned here, unlike Unity's float Range, which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float) numbers.NextDouble() * (max - min);
    }

    public static class Resources
    {
        /// <summary>The art is not in the project: a blank placeholder object of that name, out of the scene.</summary>
        public static Object Load(string path) => Host.Prefab(path);
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print("log: " + message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
