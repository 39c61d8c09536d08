// Stand-in for the Unity engine (UnityEngine): time, keys, the console, the save folder and the
// Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return Loop.steps * 0.02f; } }
        public static float deltaTime { get { return 0.02f; } }
    }

    public enum KeyCode
    {
        A,
        D,
        Z,
        LeftArrow,
        RightArrow,
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        /// <summary>True on the one step after the key was let go.</summary>
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }

        /// <summary>The host's part: a key pressed or let go.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else if (held.Remove(key)) released.Add(key);
        }

        internal static void EndStep() { released.Clear(); }

        internal static void Clear()
        {
            held.Clear();
            released.Clear();
        }
    }

    public static class Debug
    {
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>The save folder, set by the host.</summary>
        public static string persistentDataPath { get; set; } = "save";
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>A file Resources/&lt;path&gt;.* beside the program: text for .json/.txt, else a sound; null if missing.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(file);
            if (!Directory.Exists(dir)) return null;
            foreach (string found in Directory.GetFiles(dir, Path.GetFileName(file) + ".*"))
            {
                string ext = Path.GetExtension(found);
                if (ext == ".json" || ext == ".txt") return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(found) };
                return new AudioClip { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }
}
