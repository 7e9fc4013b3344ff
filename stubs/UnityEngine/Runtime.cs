// Stand-in for the Unity engine: time, input, screen, application, log, resources, sound and
// rendering values, with only the members that the game's scripts and the Player call. Nothing is
// drawn or heard: what would be is printed or kept as plain values. Not Unity's code.
using System;
using System.IO;

namespace UnityEngine {
    public static class Time {
        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    // The touches of the current frame and the accelerometer reading, both set by the Player.
    public static class Input {
        public static Vector3 acceleration { get; set; } = new Vector3(0, -1, 0);
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
    }

    public enum SystemLanguage { English, Japanese }

    public static class Application {
        // Japanese where the LANG environment variable starts with "ja".
        public static SystemLanguage systemLanguage {
            get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English; }
        }

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) { Engine.pendingScene = name; }

        public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
    }

    public static class Resources {
        // The placeholder picture Resources/NAME.png beside the build; null where there is none.
        public static T Load<T>(string path) where T : Object, new() {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
            return new T { name = path };
        }
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Texture {
        readonly Color[] pixels;
        readonly int width;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
            this.width = width;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

        public void Apply() { }
    }

    public static class GUI {
        public static Color color { get; set; } = Color.white;
        public static Texture texture { get; private set; }
        public static Rect position { get; private set; }

        public static void DrawTexture(Rect position, Texture image) {
            GUI.position = position;
            texture = image;
        }
    }

    public class Material {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component {
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public Material material { get; } = new Material();
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class AudioClip : Object {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioListener : Behaviour { }

    // A clip that does not loop stops playing once its length has passed.
    public class AudioSource : Behaviour {
        float startTime;
        bool playing;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public bool isPlaying {
            get { return playing && clip != null && (loop || Time.time - startTime < clip.length); }
        }

        public void Play() {
            startTime = Time.time;
            playing = true;
            Console.WriteLine("sound: " + clip.name + (loop ? " loop" : ""));
        }

        public void Stop() {
            if (isPlaying) Console.WriteLine("sound: " + clip.name + " stopped");
            playing = false;
        }
    }
}
