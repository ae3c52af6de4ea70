// Stand-in for the Unity player: the frame loop (Engine, for the host), scenes, time, input,
// random numbers and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static bool loading;
        static bool inFrame;
        static int? nextScene;
        static Vector3? click;
        internal static int frame;

        public static int scene { get; private set; } = -1;

        internal static List<T> Live<T>() => objects.Where(o => o.Live).SelectMany(o => o.components).OfType<T>().ToList();

        // Awake (once) and OnEnable for each object of the hierarchy that is now active.
        internal static void Activate(GameObject go)
        {
            foreach (Transform t in go.transform.Hierarchy())
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components.ToList()) c.OnActivated();
        }

        public static void Register(int index, Action build) => scenes[index] = build;

        internal static void LoadScene(int index)
        {
            if (inFrame) { nextScene = index; return; }
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            Physics.overlaps.Clear();
            scene = index;
            loading = true;
            scenes[index]();
            loading = false;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && o.Live).ToList()) Activate(o);
        }

        // A mouse click at a screen point, taken at the start of the next frame.
        public static void Click(float x, float y) => click = new Vector3(x, y, 0);

        public static void Step(float seconds)
        {
            inFrame = true;
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            if (click is Vector3 c)
            {
                click = null;
                Input.mousePosition = c;
                Ray ray = Camera.main.ScreenPointToRay(c);
                if (Physics.Raycast(ray.origin, ray.direction, out RaycastHit hit, float.PositiveInfinity))
                    foreach (MonoBehaviour b in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send("OnMouseDown");
            }
            Physics.Step(Time.deltaTime);
            var behaviours = Live<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours)
                if (!b.started && b.enabled && b.gameObject.Live) { b.started = true; b.Send("Start"); }
            foreach (MonoBehaviour b in behaviours)
                if (b.started && b.enabled && b.gameObject.Live) b.Send("Update");
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) b.RunRoutines();
            foreach (Animation a in Live<Animation>()) a.Advance(Time.deltaTime);
            Camera.current = Camera.main;
            // OnWillRenderObject goes once a frame to every enabled behaviour with a Renderer,
            // visible or not, whereas Unity sends it for each camera that renders the object.
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.enabled && b.GetComponent<Renderer>() != null) b.Send("OnWillRenderObject");
            Camera.current = null;
            GUI.drawn.Clear();
            // OnGUI runs once a frame here, whereas Unity calls it at least for the layout and
            // repaint events of each frame.
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.enabled) b.Send("OnGUI");
            foreach (GameObject go in doomed)
                foreach (Transform t in go.transform.Hierarchy())
                {
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                    t.parent?.children.Remove(t);
                }
            doomed.Clear();
            inFrame = false;
            if (nextScene is int next) { nextScene = null; LoadScene(next); }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 direction) { }
    }

    public enum KeyCode { None = 0, Space = 32, S = 115, W = 119 }

    // A key pressed or released by the host counts in the next frame only.
    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
        /// <summary>
        /// mousePosition changes only when the host clicks, whereas Unity follows the pointer every
        /// frame.
        /// </summary>
        public static Vector3 mousePosition { get; internal set; }
        public static void Press(KeyCode key) => nextDown.Add(key);
        public static void Release(KeyCode key) => nextUp.Add(key);

        internal static void NextFrame()
        {
            (down, up, nextDown, nextUp) = (nextDown, nextUp, new HashSet<KeyCode>(), new HashSet<KeyCode>());
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
    }

    // Kept in a file in the working directory, one "key=value" a line, so that values outlive a run.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllLines(FileName, all.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() => File.Delete(FileName);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Within a frame the scene is replaced at the frame's end.
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
    }
}
