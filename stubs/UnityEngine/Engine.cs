// Stand-in for the Unity engine: time, input, the console, levels and the frame loop, resources and layers. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        // One frame is 1/60 s of real time.
        internal static void Advance()
        {
            deltaTime = timeScale / 60f;
            time += deltaTime;
            realtimeSinceStartup += 1 / 60f;
        }
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(); // the stand-in's own: the keys the host holds down

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class Application
    {
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static string levelToLoad;
        internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();

        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name) { levelToLoad = name; }

        // The stand-in's own: the host registers the builder of a level under its name.
        public static void AddLevel(string name, Action builder) { levels[name] = builder; }

        // The stand-in's own: the host steps one frame.
        public static void RunFrame()
        {
            Time.Advance();
            Physics2D.Simulate();
            MonoBehaviour[] behaviours = GameObject.Live().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in behaviours.Where(b => b.enabled && !b.started && !b.destroyed))
            {
                b.started = true;
                GameObject.Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.enabled && b.started && !b.destroyed && b.gameObject.activeInHierarchy))
                GameObject.Call(b, "Update");
            for (int i = 0; i < invokes.Count; i++)
            {
                Tuple<MonoBehaviour, string, float> invoke = invokes[i];
                if (invoke.Item3 <= Time.time)
                {
                    invokes.RemoveAt(i--);
                    if (!invoke.Item1.destroyed)
                        GameObject.Call(invoke.Item1, invoke.Item2);
                }
            }
            foreach (GameObject g in doomed.Where(g => !g.destroyed).ToList())
            {
                g.transform.Adopt(null);
                // Objects that are destroyed or unloaded get no OnDestroy in this stub, unlike
                // Unity, which sends OnDestroy to the behaviours of a destroyed object.
                g.Kill();
            }
            doomed.Clear();
            if (levelToLoad != null)
                Load();
        }

        // Every Awake of a level waits until its builder returns, then they run in creation order.
        static void Load()
        {
            string name = levelToLoad;
            levelToLoad = null;
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList())
                g.Kill();
            GameObject.unawoken = new List<MonoBehaviour>();
            levels[name]();
            loadedLevelName = name;
            List<MonoBehaviour> built = GameObject.unawoken;
            GameObject.unawoken = null;
            GameObject.Awake(built);
        }
    }

    public static class Resources
    {
        // Loads the WAV clips under Assets/Resources/<path> beside the build.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path);
            // Only .wav files are read, whatever T is, and a missing folder throws; Unity loads
            // every asset of type T in the folder and gives an empty array when none is found.
            return Directory.GetFiles(folder, "*.wav").OrderBy(f => f).Select(f =>
            {
                byte[] wav = File.ReadAllBytes(f);
                return new AudioClip { name = Path.GetFileNameWithoutExtension(f), length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) };
            }).OfType<T>().ToArray();
        }
    }

    public struct LayerMask
    {
        static string[] names;

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        public static int NameToLayer(string layerName) { return Array.IndexOf(Names(), layerName); }
        public static string LayerToName(int layer) { return Names()[layer] ?? ""; }

        // The layer names, from ProjectSettings/TagManager.asset beside the build.
        static string[] Names()
        {
            if (names == null)
            {
                names = new string[32];
                foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset")))
                {
                    Match m = Regex.Match(line, @"Layer (\d+): (.+)$");
                    if (m.Success)
                        names[int.Parse(m.Groups[1].Value)] = m.Groups[2].Value.Trim();
                }
            }
            return names;
        }
    }
}
