// Stand-in for the rest of UnityEngine that the scripts touch: the screen, quality, the
// application, scenes, audio, 2D colliders, the Localization package's locales, and blank
// placeholders for textures, sprites and clips.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width, height;
    }

    /// <summary>A stand-in display with three modes, smallest first as Unity lists them.</summary>
    public static class Screen
    {
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 640, height = 360 },
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1920, height = 1080 },
        };
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }

        /// <summary>
        /// Width, height and full screen change at once here, while Unity applies a resolution
        /// change only at the end of the frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        internal static void Reset() => SetResolution(1920, 1080, true);
    }

    public static class QualitySettings
    {
        private static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
        internal static void Reset() => quitting = null;
    }

    public class Collider2D : Component { }
    public class AudioSource : Component { public AudioClip clip { get; set; } }
    public class AudioClip : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { public Texture2D(int width, int height) { } }
    public class Sprite : Object { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// Stores any name and always returns true, unlike Unity, which returns false for a
        /// parameter the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Loading only makes the scene the active one: scenes themselves are not written.</summary>
    public static class SceneManager
    {
        private static Scene active;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName };
    }
}

namespace UnityEngine.Localization
{
    public class Locale : ScriptableObject { }
}

namespace UnityEngine.Localization.Settings
{
    public static class LocalizationSettings
    {
        public static Locale SelectedLocale { get; set; }
    }
}
