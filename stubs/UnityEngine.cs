// Stand-in for the game engine, which is not on these machines. It holds only the members that the
// game's scripts and play/ call, and the engine's loop (Engine.Frame), which play/ and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    public class TextAsset
    {
        public readonly string text;

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        // Reads Resources/NAME.* beside the program; null when there is none, as in the engine.
        public static object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file));
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // The upper bound is excluded, as in the engine's integer version.
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        /// <summary>
        /// Values live only in memory in this stub and are lost when the program ends, unlike
        /// Unity, which saves them between runs.
        /// </summary>
        public static void SetInt(string key, int value) => values[key] = value;
    }

    // The leaderboard service: keeps the last score reported to each board.
    public class Leaderboards
    {
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Console.WriteLine($"[marcador] {board}: {score}");
            // The callback always gets true, at once, whatever the board id is.
            callback(true);
        }
    }

    public static class Social
    {
        public static readonly Leaderboards Active = new Leaderboards();
    }

    public class GameObject
    {
        readonly List<Component> components = new List<Component>();
        public string name;
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // This stub never runs Awake or OnEnable when an object turns active, unlike Unity; it
            // only stops the coroutines of objects that are now inactive.
            activeSelf = value;
            Engine.StopInactive();
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        // Looks at the object itself first, then at its children, depth first.
        public T GetComponentInChildren<T>() where T : class
        {
            // Inactive children are searched too in this stub, while Unity's call without
            // arguments skips them.
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                found ??= child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.Add(behaviour);
            return component;
        }

        // Only active objects are found, as in the engine.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class AudioSource : Component
    {
        public int timesPlayed;

        public void Play()
        {
            timesPlayed++;
            Console.WriteLine("[sonido] " + name);
        }
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;

        public void SetAlpha(float value) => alpha = value;

        public float GetAlpha() => alpha;
    }

    public class MonoBehaviour : Component
    {
        // Starts the coroutine method of that name, whatever its visibility.
        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Engine.Start(this, (IEnumerator)method.Invoke(this, null));
        }
    }

    // The engine's loop. Awake runs when a script is added to an active object; each frame runs
    // Update on the scripts of active objects, then the coroutines whose wait is over.
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static float now;

        // Loading a scene drops every object of the scene before.
        public static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
        }

        public static void Frame(float seconds)
        {
            now += seconds;
            Time.deltaTime = seconds;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                if (behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "Update");
            foreach (Routine routine in routines.ToArray())
                if (routines.Contains(routine) && routine.resumeAt <= now)
                    Step(routine);
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            if (behaviour.gameObject.activeInHierarchy)
                Call(behaviour, "Awake");
        }

        // A coroutine runs at once up to its first yield.
        internal static void Start(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        // A coroutine whose object goes inactive stops, as in the engine.
        internal static void StopInactive() => routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);

        static void Step(Routine routine)
        {
            if (routine.steps.MoveNext())
                routine.resumeAt = now + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
            else
                routines.Remove(routine);
        }

        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Slider : Component
    {
        public float value;
    }
}
