// Stand-in for the Unity engine's host side: it keeps the scene, loads registered scenes by name,
// runs frames (Start, Update, timers, coroutines, destroys) and takes each frame's input and the
// collisions the host reports. Every effect a player would see or hear is printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<(GameObject owner, IEnumerator routine, float at)> routines = new List<(GameObject, IEnumerator, float)>();
        static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
        static readonly List<Action> contacts = new List<Action>();
        internal static string nextLevel;
        internal static bool loading;
        public static bool quit;

        public static void Print(string line) => Console.WriteLine(line);

        /// <summary>Registers a scene in the build; its place in the list is its level index.</summary>
        public static void AddScene(string name, Action build)
        {
            int index = levels.FindIndex(l => l.name == name);
            if (index < 0) levels.Add((name, build)); else levels[index] = (name, build);
        }

        /// <summary>An object kept out of the scene, as a prefab is.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        public static void Load(string name)
        {
            scene.Clear(); doomed.Clear(); routines.Clear(); contacts.Clear(); nextLevel = null;
            int index = levels.FindIndex(l => l.name == name);
            loading = true;
            levels[index].build();
            loading = false;
            Print("loaded level " + name);
            var roots = scene.Where(g => g.transform.parent == null).ToList();
            foreach (var root in roots) Broadcast(root, "Awake");
            foreach (var root in roots) Broadcast(root, "OnLevelWasLoaded", index);
        }

        public static void Step(float seconds = 1 / 60f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours) if (!b.started) { b.started = true; Send(b, "Start"); }
            foreach (var contact in contacts.ToList()) contact();
            contacts.Clear();
            foreach (var b in behaviours) Send(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (!scene.Contains(r.owner)) routines.Remove(r);
                else if (Time.time >= r.at) { routines.Remove(r); Run(r.owner, r.routine); }
            }
            foreach (var g in doomed.Distinct().Where(scene.Contains).ToList()) { Print("destroyed " + g.name); Remove(g); }
            doomed.Clear();
            if (nextLevel != null) Load(nextLevel);
            Input.touches.Clear();
            Input.mouseDown = Input.escape = false;
        }

        /// <summary>A finger that begins on the screen point; it also counts as mouse button 0, as on a phone.</summary>
        public static void Tap(Vector3 point)
        {
            Input.touches.Add(new Touch { position = new Vector2(point.x, point.y), phase = TouchPhase.Began });
            Click(point);
        }

        public static void Click(Vector3 point) { Input.mouseDown = true; Input.mousePosition = point; }

        public static void Back() => Input.escape = true;

        /// <summary>A collision that the physics reports in the next frame, after Start and before Update.</summary>
        public static void Collide(GameObject a, GameObject b) => contacts.Add(() =>
        {
            Tell(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
            Tell(b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
        });

        public static void Trigger(GameObject a, GameObject trigger) => contacts.Add(() =>
        {
            Tell(trigger, "OnTriggerEnter2D", new Collider2D { gameObject = a });
            Tell(a, "OnTriggerEnter2D", new Collider2D { gameObject = trigger });
        });

        static void Tell(GameObject g, string message, object arg) { foreach (var c in g.components.ToList()) Send(c, message, arg); }

        static void Remove(GameObject g) { scene.Remove(g); foreach (var child in g.transform.children) Remove(child.gameObject); }

        /// <summary>Runs a coroutine to its next yield; a WaitForSeconds counts scaled time.</summary>
        internal static void Run(GameObject owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        /// <summary>Calls a message by name, private or not; one that returns IEnumerator runs as a coroutine.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            var method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            if (method.Invoke(c, method.GetParameters().Length == 0 ? null : args) is IEnumerator routine) ((MonoBehaviour) c).StartCoroutine(routine);
        }

        internal static void Broadcast(GameObject g, string message, params object[] args)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.components.ToList()) Send(c, message, args);
            foreach (var child in g.transform.children.ToList()) Broadcast(child.gameObject, message, args);
        }
    }
}
