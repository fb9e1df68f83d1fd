// Stand-in for the Unity engine: Application and SceneManager (a scene is what the host
// registered under its name; it loads at the end of the frame).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        internal static readonly List<string> openedUrls = new List<string>();

        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get { return Engine.activeScene; } }

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
