// A stand-in for the game engine (Unity): time, input, saved settings, scene loading, and the host
// side that runs the frames for player/ and tests/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Only these eleven keys exist here, where Unity's KeyCode has far more.
    /// </summary>
    public enum KeyCode
    {
        Escape, F, Alpha1, Alpha2, Alpha3,
        UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift
    }

    public static class Time
    {
        /// <summary>
        /// A fixed sixtieth of a second every frame, where Unity gives the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.frameTime; } }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();

        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }

        /// <summary>True only in the first frame of a press.</summary>
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key.ToString()); }

        /// <summary>
        /// A name with no held input gives false here, where Unity throws ArgumentException for a
        /// button that is not set up in its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
    }

    /// <summary>Values live in memory; Save writes them to the file that the host names.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        /// <summary>Host side: naming the file reads back what an earlier run saved there.</summary>
        public static string filePath
        {
            get { return path; }
            set
            {
                path = value;
                values.Clear();
                if (!File.Exists(path))
                    return;
                foreach (var line in File.ReadAllLines(path))
                {
                    var parts = line.Split('\t', 3);
                    if (parts[1] == "int")
                        values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                    else if (parts[1] == "float")
                        values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                    else
                        values[parts[0]] = parts[2];
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        /// <summary>
        /// Only this call writes the file here; Unity also saves the settings when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            if (path == null)
                return;
            var lines = new List<string>();
            foreach (var pair in values)
            {
                string kind = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                lines.Add(pair.Key + "\t" + kind + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(path, lines);
        }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            /// <summary>Carried out at the end of the frame.</summary>
            public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        }
    }

    /// <summary>The host side: what the engine itself does between the scripts' calls.</summary>
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
        }

        public const float frameTime = 1 / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string pendingScene;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static float now;
        static int frame;

        public static string sceneName { get; private set; }
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        public static GameObject Find(string name) { return objects.Find(g => g.name == name); }

        /// <summary>Forgets every scene, object, routine, builder and input; the scripts' own static fields stay.</summary>
        public static void Reset()
        {
            Clear();
            builders.Clear();
            Input.held.Clear();
            Input.pressed.Clear();
            now = 0;
            frame = 0;
            pendingScene = sceneName = null;
            Cursor.visible = true;
            RenderSettings.skybox = null;
            Application.quitRequested = false;
        }

        public static void Register(string scene, Action build) { builders[scene] = build; }

        /// <summary>Destroys every object of the scene, starts its time again and builds the named one.</summary>
        public static void Load(string scene)
        {
            if (!builders.TryGetValue(scene, out var build))
                throw new ArgumentException("no scene is named " + scene);
            Clear();
            sceneName = scene;
            build();
        }

        static void Clear()
        {
            foreach (var g in objects.ToArray())
                Object.Destroy(g);
            routines.Clear();
            Time.timeSinceLevelLoad = 0;
        }

        public static void Press(string input)
        {
            if (Input.held.Add(input))
                Input.pressed.Add(input);
        }

        public static void Release(string input) { Input.held.Remove(input); }

        /// <summary>One frame: Start where it is due, Update, routines, a pending scene load, then the clock.</summary>
        public static void Step()
        {
            var live = new List<MonoBehaviour>();
            foreach (var g in objects.ToArray())
                if (g.activeSelf)
                    live.AddRange(g.GetComponents<MonoBehaviour>());
            foreach (var b in live)
                if (!b.started && !b.destroyed)
                {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (var b in live)
                if (!b.destroyed && b.gameObject.activeSelf)
                    b.Call("Update");
            foreach (var r in routines.ToArray())
                if (r.frame < frame && r.resumeAt <= now)
                    Advance(r);
            Input.pressed.Clear();
            frame++;
            now += frameTime;
            Time.timeSinceLevelLoad += frameTime;
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            // A routine here keeps running while its object is inactive and stops only when the
            // object is destroyed, where Unity stops an object's coroutines when it is
            // deactivated.
            if (r.owner.destroyed || !r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.resumeAt = now + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }
}
