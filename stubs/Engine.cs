// Stand-in for the Unity player loop and engine services (Time, Input, PlayerPrefs, SystemInfo,
// Application, Screen, Debug, scenes, camera, audio, sprites, canvas): no renderer and no sound
// device. Engine runs the frames; the player registers the scene builders and feeds the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of one frame at a time scale of 1.</summary>
        public const float FrameStep = 0.05f;
        /// <summary>Unscaled seconds since the player started.</summary>
        public static float time;
        public static bool quit;
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static string sceneToLoad;
        internal static bool loading;

        /// <summary>Every object of the scene, parents before their children.</summary>
        public static List<GameObject> All()
        {
            var all = new List<GameObject>();
            foreach (GameObject root in roots) AddTree(root.transform, all);
            return all;
        }

        static void AddTree(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform child in t.children) AddTree(child, all);
        }

        /// <summary>Takes a prefab out of the scene: it is neither updated nor found, only copied.</summary>
        public static void KeepOutOfScene(GameObject prefab) { roots.Remove(prefab); }

        /// <summary>
        /// Start for scripts that have not started, the input events (as Unity's event system sends
        /// them), Update for all, then the end of the frame.
        /// </summary>
        public static void Frame(Action inputEvents = null)
        {
            List<MonoBehaviour> live = All().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in live)
                if (!m.started && !m.destroyed && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    m.Send("Start");
                }
            inputEvents?.Invoke();
            foreach (MonoBehaviour m in live)
                if (m.started && !m.destroyed && m.gameObject.activeInHierarchy) m.Send("Update");
            EndFrame();
        }

        static void EndFrame()
        {
            foreach (Object o in toDestroy.ToArray())
            {
                if (o is GameObject go)
                {
                    if (go.transform.parent == null) roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
                    MarkDestroyed(go);
                }
                else if (o is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            toDestroy.Clear();
            Input.keysDown.Clear();
            time += FrameStep;
            if (sceneToLoad != null) LoadScene();
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        /// <summary>The old scene's objects go, the builder makes the new ones, then all get Awake.</summary>
        public static void LoadScene()
        {
            foreach (GameObject root in roots) MarkDestroyed(root);
            roots.Clear();
            loading = true;
            builders[sceneToLoad]();
            sceneToLoad = null;
            loading = false;
            foreach (GameObject go in All()) go.Awaken();
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get { return Engine.FrameStep * timeScale; } }
    }

    public enum KeyCode
    {
        None, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Space, Return, Escape, LeftControl, LeftAlt, LeftShift, Q, E, F, G, Help,
        Mouse0, Mouse1, Mouse2, Mouse3,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton13, JoystickButton14, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
    }

    /// <summary>The player sets the keys that are down this frame, the held axes and the input settings' buttons.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>Unity's key names: "1" is Alpha1, "space" is Space.</summary>
        public static bool GetKeyDown(string name)
        {
            if (name.Length == 1 && char.IsDigit(name[0])) return GetKeyDown(KeyCode.Alpha0 + (name[0] - '0'));
            return GetKeyDown(Enum.Parse<KeyCode>(name.Replace(" ", ""), true));
        }

        public static bool GetButtonDown(string buttonName) { return GetKeyDown(buttons[buttonName]); }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        /// <summary>No gamepad here.</summary>
        public static string[] GetJoystickNames() { return new string[0]; }
    }

    /// <summary>Kept in the file at path, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        public static string path;

        static Dictionary<string, string> Read()
        {
            if (!File.Exists(path)) return new Dictionary<string, string>();
            return File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string value;
            return Read().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Dictionary<string, string> values = Read();
            values[key] = value.ToString(CultureInfo.InvariantCulture);
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum OperatingSystemFamily { Windows, MacOSX, Linux }

    public static class SystemInfo
    {
        /// <summary>The OS this runs on (any other counts as Linux); a test may set another.</summary>
        public static OperatingSystemFamily operatingSystemFamily = OperatingSystem.IsWindows() ? OperatingSystemFamily.Windows
            : OperatingSystem.IsMacOS() ? OperatingSystemFamily.MacOSX : OperatingSystemFamily.Linux;
    }

    public static class Application
    {
        /// <summary>No browser here: prints the address.</summary>
        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }

        public static void Quit() { Engine.quit = true; }

        /// <summary>No renderer: writes a blank (black) PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                for (int y = 0; y < Screen.height; y++) z.Write(new byte[1 + 3 * Screen.width]);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, Screen.width);
            BigEndian(header, 4, Screen.height);
            header[8] = 8; // bits per channel
            header[9] = 2; // RGB
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            File.WriteAllBytes(filename, png.ToArray());
        }

        static void BigEndian(byte[] to, int at, int value)
        {
            for (int i = 0; i < 4; i++) to[at + i] = (byte)(value >> (24 - 8 * i));
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var bytes = new byte[12 + data.Length];
            BigEndian(bytes, 0, data.Length);
            for (int i = 0; i < 4; i++) bytes[4 + i] = (byte)type[i];
            data.CopyTo(bytes, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= bytes[i];
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            BigEndian(bytes, 8 + data.Length, (int)~crc);
            png.Write(bytes);
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class Camera : Component
    {
        public Color backgroundColor;
        public static Camera main { get { return (Camera)FindObjectsOfType(typeof(Camera)).FirstOrDefault(); } }
    }

    public class AudioClip : Object
    {
        int samples, frequency;
        public float length { get { return (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    /// <summary>No sound device: a clip "plays" for its length.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        float playedAt = float.NegativeInfinity;
        public bool isPlaying { get { return clip != null && Engine.time < playedAt + clip.length; } }
        public void Play() { playedAt = Engine.time; }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect }; }
    }

    public class Canvas : Component
    {
        public float scaleFactor = 1f;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
    }
}
