// Stand-in for the Unity engine: Application and SceneManager (a scene is what the host
// registered under its name; it loads at the end of the frame).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        internal static readonly List<string> openedUrls = new List<string>();

        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static string loadedLevelName { get { return Engine.activeScene; } }
        public static int targetFrameRate { get; set; } = -1;

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Debug.Log("OpenURL " + url);
        }

        public static void Quit() { }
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
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }
    }
}
