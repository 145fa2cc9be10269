// Stand-in for the Unity engine's static services (UnityEngine): time, scenes and the device,
// input, saved prefs, logging, random numbers and the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime, unscaledDeltaTime, time;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // Set by the host; online by default.
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int loadedLevel => Engine.level;
        public static string loadedLevelName => Engine.levelName;

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name)
        {
            Engine.pending = name;
        }

        public static void LoadLevel(int index)
        {
            Engine.pending = Engine.SceneName(index);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opening " + url);
        }
    }

    public enum KeyCode { Space }

    // Each state lasts one frame; the host sets it (Engine.Drag, Engine.Key).
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down, held, up;
        internal static KeyCode? key;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode code) => key == code;

        internal static void Clear()
        {
            down = held = up = false;
            key = null;
        }
    }

    // Ints kept in a small text file, named by PLAYERPREFS or else PlayerPrefs.txt, written on each change.
    public static class PlayerPrefs
    {
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            if (!File.Exists(FilePath))
                return new Dictionary<string, int>();
            return File.ReadAllLines(FilePath).Select(line => line.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1]));
        }

        static void Write(Dictionary<string, int> prefs)
        {
            File.WriteAllLines(FilePath, prefs.Select(kv => kv.Key + "=" + kv.Value));
        }

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;
        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            Write(prefs);
        }

        public static void DeleteAll()
        {
            Write(new Dictionary<string, int>());
        }

        public static void Save()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The maximum is excluded.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Screen
    {
        public static int width = 480, height = 800;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

// The scripts name these namespaces; nothing in them is used.
namespace UnityEngine.SceneManagement
{
    internal class Unused { }
}

namespace UnityEngine.UI
{
    internal class Unused { }
}
