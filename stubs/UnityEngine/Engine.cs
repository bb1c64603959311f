// Stand-in for the Unity player's frame loop, with Time, Input, Screen, Application, Debug, PlayerPrefs
// and Random. The start and the tests drive it: Engine.Reset, then Engine.Frame for each frame of 1/60 s
// times Time.timeScale, with no fixed step while time is frozen. Script methods are found by name, and an
// exception thrown by a script is printed while the frame goes on, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wakeAt)> coroutines = new();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new();
        static readonly List<(Object target, float at)> destroys = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();

        public static bool quit { get; internal set; }

        // A fresh scene: no objects, time at 0, default physics and input, PlayerPrefs kept in prefsPath.
        public static void Reset(string prefsPath, int seed)
        {
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            quit = false;
            Time.time = 0;
            Time.timeScale = 1;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Physics.touching.Clear();
            Input.Reset();
            Random.InitState(seed);
            PlayerPrefs.Load(prefsPath);
        }

        // Keeps the object and its children out of the scene, to be cloned by Instantiate.
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static void Frame()
        {
            // Each frame is a fixed 1/60 s of game time, scaled by timeScale. Unity instead
            // measures the real time since the last frame.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            StartNew();
            if (Time.timeScale > 0)
            {
                // This stub runs FixedUpdate once per frame. Unity runs it once for each fixed
                // step of Time.fixedDeltaTime (0.02 s by default) that fits into the frame, which
                // may be none or several.
                Send("FixedUpdate");
                Physics.Step();
            }
            Send("Update");
            StartNew();
            foreach (var entry in coroutines.ToList())
                if (!entry.owner)
                    coroutines.Remove(entry);
                else if (entry.owner.gameObject.activeInHierarchy && entry.wakeAt <= Time.time)
                {
                    coroutines.Remove(entry);
                    Resume(entry.owner, entry.routine);
                }
            foreach (var entry in invokes.ToList())
                if (entry.at <= Time.time)
                {
                    invokes.Remove(entry);
                    if (entry.owner)
                        Call(entry.owner, entry.method, null);
                }
            Send("LateUpdate");
            for (var due = Due(); due.Count > 0; due = Due())
                foreach (var entry in due)
                    Kill(entry.target);
        }

        internal static IEnumerable<GameObject> Scene() => objects.Where(o => o.inScene && o.activeInHierarchy);

        static List<MonoBehaviour> Behaviours() => Scene().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void StartNew()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
        }

        static void Send(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b))
                    Call(b, method, null);
        }

        internal static void Call(MonoBehaviour target, string name, object value)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.time + time));

        // Runs the coroutine at once up to its first yield.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Resume(owner, routine);

        static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            coroutines.Add((owner, routine, Time.time + wait));
        }

        internal static void Destroy(Object target, float time) => destroys.Add((target, Time.time + time));

        static List<(Object target, float at)> Due()
        {
            var due = destroys.Where(entry => entry.at <= Time.time).ToList();
            destroys.RemoveAll(due.Contains);
            return due;
        }

        static void Kill(Object target)
        {
            if (!target)
                return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform)
                    Kill(child.gameObject);
                foreach (Component component in go.components.ToList())
                    Kill(component);
                go.transform.parent = null;
                objects.Remove(go);
            }
            else
            {
                Component component = (Component)target;
                if (component is MonoBehaviour behaviour)
                    Call(behaviour, "OnDestroy", null);
                component.gameObject.components.Remove(component);
            }
            target.destroyed = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Space, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // What the device reports. The start and the tests set it: a key pressed is down in the next frame.
    public static class Input
    {
        public static Vector3 acceleration, mousePosition;
        public static bool mouseButton;
        public static float? finger;
        public static Touch[] touches { get; private set; }
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static void Press(KeyCode key) => pressed.Add(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));

        /// <summary>
        /// Only the left button, 0, is ever down in this stub. Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseButton;

        internal static void Reset()
        {
            acceleration = mousePosition = Vector3.zero;
            mouseButton = false;
            finger = null;
            touches = new Touch[0];
            pressed.Clear();
            down.Clear();
        }

        // Finger 0 begins where it lands, then moves or stays, and ends for one frame when lifted.
        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            bool wasDown = touches.Length > 0 && touches[0].phase != TouchPhase.Ended;
            Touch touch = wasDown ? touches[0] : new Touch();
            if (finger != null)
            {
                touch.phase = !wasDown ? TouchPhase.Began : touch.position.x != finger ? TouchPhase.Moved : TouchPhase.Stationary;
                touch.position = new Vector2(finger.Value, 0);
            }
            else
            {
                touch.phase = TouchPhase.Ended;
            }
            touches = finger != null || wasDown ? new[] { touch } : new Touch[0];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 and settable in this stub. In Unity the width is read-only and reports the
        /// real window.
        /// </summary>
        public static int width = 1280;
    }

    public static class Application
    {
        /// <summary>
        /// This stub only raises the flag that the start and Command check. Unity closes the
        /// player, and ignores Quit in the editor.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Int values, 0 when missing, written to a plain text file at each change so that they last between runs.
    public static class PlayerPrefs
    {
        static string path;
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        internal static void Load(string file)
        {
            path = file;
            values.Clear();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                    values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
        }

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // This stub writes the whole file on every SetInt. Unity writes its prefs to disk on
            // quit or when PlayerPrefs.Save is called.
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random(0);

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

        /// <summary>
        /// Never returns max, since NextDouble stays below 1. Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
