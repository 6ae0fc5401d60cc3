// Stand-in for the engine's static services: Time, Input, Screen, Application, Resources, Physics,
// LayerMask, Debug, GUI. What the device or the player would give is set by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double gameTime;

        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)gameTime; } }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None, Return, Escape, C, D, Q, S, LeftShift }

    // Touches, keys and tilt are set by the host; keys pressed last one frame.
    public static class Input
    {
        public static readonly List<KeyCode> keysHeld = new List<KeyCode>();
        public static readonly List<KeyCode> keysPressed = new List<KeyCode>();

        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Vector3 acceleration { get; set; }

        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysPressed.Contains(key); }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
        public static int sleepTimeout { get; set; }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        internal static readonly List<string> levels = new List<string>();

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }

        // What the game asked the device for, kept for the host.
        public static string openedURL;
        public static bool quitAsked;

        // The level is loaded at the end of the frame.
        public static void LoadLevel(string name) { Host.pendingLevel = name; }

        public static void LoadLevel(int index) { LoadLevel(levels[index]); }

        public static void OpenURL(string url) { openedURL = url; }

        public static void Quit() { quitAsked = true; }
    }

    // Reads Resources/<path>.* beside the program: .mat a Material, .png a Texture2D, .prefab a
    // GameObject whose lines are "child/path: ComponentType, field = value, ..." (an empty path is
    // the root); a field of the line's last component takes a plain value, or a path of the prefab
    // ("/" the root) for an object or a component.
    public static class Resources
    {
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            string name = Path.GetFileName(path);
            switch (Path.GetExtension(file))
            {
                case ".mat": return new Material { name = name };
                case ".png": return new Texture2D { name = name };
            }
            GameObject prefab = new GameObject(name, false);
            foreach (string line in File.ReadAllLines(file).Where(l => l.Contains(':')))
            {
                string[] parts = line.Split(':');
                GameObject target = Child(prefab, parts[0]);
                Component last = null;
                foreach (string entry in parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    string[] field = entry.Split('=', StringSplitOptions.TrimEntries);
                    if (field.Length == 1)
                    {
                        last = target.AddComponent(AppDomain.CurrentDomain.GetAssemblies()
                            .Select(a => a.GetType(entry) ?? a.GetType("UnityEngine." + entry)).First(t => t != null));
                        continue;
                    }
                    System.Reflection.FieldInfo f = last.GetType().GetField(field[0]);
                    f.SetValue(last, f.FieldType == typeof(GameObject) ? Child(prefab, field[1])
                        : typeof(Component).IsAssignableFrom(f.FieldType) ? Child(prefab, field[1]).GetComponent(f.FieldType)
                        : Convert.ChangeType(field[1], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return prefab;
        }

        static GameObject Child(GameObject target, string path)
        {
            foreach (string child in path.Split('/', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                Transform found = target.transform.FindChild(child);
                if (found == null)
                {
                    found = new GameObject(child, false).transform;
                    found.SetParentRaw(target.transform);
                }
                target = found.gameObject;
            }
            return target;
        }
    }

    // Plain physics: gravity, a flat ground at y = 0 (CharacterController), no casts that hit.
    public static class Physics
    {
        public static Vector3 gravity { get { return new Vector3(0, -9.81f, 0); } }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static void IgnoreLayerCollision(int layer1, int layer2) { }
    }

    public struct RaycastHit
    {
        public Vector3 normal { get; set; }
    }

    public static class LayerMask
    {
        static readonly List<string> _names = new List<string>();

        // Each new name gets its own layer, from 16 up.
        public static int NameToLayer(string layerName)
        {
            if (!_names.Contains(layerName)) _names.Add(layerName);
            return 16 + _names.IndexOf(layerName);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class GUI
    {
        public static string TextArea(Rect position, string text) { return text; }
    }
}
