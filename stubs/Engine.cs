// Stand-in for the game engine (UnityEngine), not the engine: time, input, log, scene loading, and the frame
// that the engine runs. Engine holds the host calls with which the example does the engine's part: register
// the scenes, make prefabs, feed input and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; } = 1f / 60;
        public static float time { get; internal set; }
    }

    // Input set by the host holds for one frame.
    public static class Input
    {
        internal static HashSet<string> down = new HashSet<string>(), lastDown = new HashSet<string>();

        public static bool GetKey(KeyCode key) => down.Contains(key.ToString());
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => lastDown.Contains(buttonName) && !down.Contains(buttonName);
        public static bool GetMouseButtonDown(int button) => down.Contains("Mouse" + button);
    }

    // The engine's log goes to standard error.
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    // Editor drawing: nothing is drawn here.
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly HashSet<Object> destroyed = new HashSet<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string nextScene;
        static readonly HashSet<Component> started = new HashSet<Component>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // An object outside the scene, for Instantiate to clone.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        // A key (A, Z, E, R), a button (Fire1) or a mouse button (Mouse0), down for the next frame.
        public static void Press(string input)
        {
            Input.down.Add(input);
        }

        public static void Frame()
        {
            if (nextScene != null)
                Load();
            var behaviours = Active<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.enabled && behaviour.gameObject.activeSelf && started.Add(behaviour))
                    Send(behaviour, "Start");
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.enabled && behaviour.gameObject.activeSelf && started.Contains(behaviour))
                    Send(behaviour, "Update");
            foreach (AudioSource source in Active<AudioSource>().ToList())
                source.Advance(Time.deltaTime);
            LeanTween.Update(Time.deltaTime);
            Triggers();
            foreach (GameObject gameObject in destroyed.OfType<GameObject>())
                scene.Remove(gameObject);
            LeanTween.tweens.RemoveAll(tween => destroyed.Contains(tween.target));
            destroyed.Clear();
            Input.lastDown = Input.down;
            Input.down = new HashSet<string>();
            Time.time += Time.deltaTime;
        }

        static void Load()
        {
            scene.Clear();
            LeanTween.tweens.Clear();
            touching.Clear();
            started.Clear();
            destroyed.Clear();
            string name = nextScene;
            nextScene = null;
            scenes[name]();
        }

        static IEnumerable<T> Active<T>() => scene.Where(go => go.activeSelf).SelectMany(go => go.components.OfType<T>());

        // OnTriggerEnter2D goes to both objects on the first frame that two enabled boxes overlap.
        static void Triggers()
        {
            var boxes = Active<BoxCollider2D>().Where(box => box.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && Overlap(boxes[i], boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                foreach (Component component in a.gameObject.components.ToList())
                    Send(component, "OnTriggerEnter2D", b);
                foreach (Component component in b.gameObject.components.ToList())
                    Send(component, "OnTriggerEnter2D", a);
            }
            touching = now;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.localScale, sb = b.transform.localScale;
            return Math.Abs(pa.x - pb.x) * 2 < Math.Abs(a.size.x * sa.x) + Math.Abs(b.size.x * sb.x)
                && Math.Abs(pa.y - pb.y) * 2 < Math.Abs(a.size.y * sa.y) + Math.Abs(b.size.y * sb.y);
        }

        // Calls a script's message by name, as the engine does.
        internal static void Send(Component target, string message, params object[] args)
        {
            if (target is MonoBehaviour)
                target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The named scene is emptied and built anew with the host's builder at the start of the next frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName))
                Engine.nextScene = sceneName;
            else
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: no scene has that name");
        }
    }
}
