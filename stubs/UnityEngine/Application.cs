// Stand-in for Unity's Application (scene loading by name from the host's scene table, Quit,
// OpenURL, the system language, targetFrameRate), SceneManager.GetActiveScene and Debug's prints.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Arabic = 1,
        English = 10,
        French = 14,
        German = 15,
        Portuguese = 28,
        Russian = 30,
        Spanish = 34,
        ChineseSimplified = 40,
        ChineseTraditional = 41
    }

    public static class Application
    {
        // Kept only: frames are stepped by the host.
        public static int targetFrameRate = -1;

        public static string loadedLevelName => Host.sceneName;

        public static int loadedLevel => Host.sceneIndex;

        // The language of the current UI culture, English when it is not one of the above.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                string language = culture.EnglishName.Split(" (")[0];
                if (language == "Chinese")
                {
                    bool traditional = culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") || culture.Name.EndsWith("MO");
                    return traditional ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                return Enum.TryParse(language, out SystemLanguage found) ? found : SystemLanguage.English;
            }
        }

        // Loads the scene at the start of the next frame.
        public static void LoadLevelAsync(string levelName) => Host.RequestScene(levelName);

        public static void Quit()
        {
            Host.Out.WriteLine("Application.Quit");
            Host.QuitRequested = true;
        }

        public static void OpenURL(string url) => Host.Out.WriteLine("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Out.WriteLine(message);

        public static void LogWarning(object message) => Host.Out.WriteLine("Warning: " + message);

        public static void LogError(object message) => Host.Out.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
    }
}
