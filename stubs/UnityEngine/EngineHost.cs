// Stand-in for the Unity engine: the one host-only class (not an engine name). The host registers
// scenes, prefabs and blank art, sets the input and the screen, and runs frames.
using System;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
        }

        /// <summary>A prefab that Resources.Load gives for the path; built once, outside the scene.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            Resources.prefabBuilders[path] = build;
        }

        /// <summary>Blank art of the type for every Resources path under the prefix that no file holds.</summary>
        public static void RegisterBlankArt(string pathPrefix, Type type)
        {
            Resources.blankArt.Add((pathPrefix, type));
        }

        /// <summary>Loads a scene at once, as the engine does at the end of a frame.</summary>
        public static void LoadScene(string name)
        {
            Engine.pendingScene = name;
            Engine.LoadPendingScene();
        }

        public static string ActiveScene { get { return Engine.activeScene; } }

        /// <summary>The URLs that Application.OpenURL was given, in order.</summary>
        public static System.Collections.Generic.IReadOnlyList<string> OpenedUrls { get { return Application.openedUrls; } }

        /// <summary>Runs one frame of the given length in real seconds.</summary>
        public static void Step(float seconds)
        {
            Engine.Step(seconds);
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) Input.keys.Add(key);
            else Input.keys.Remove(key);
        }

        public static void SetAxis(string name, float value)
        {
            Input.axes[name] = value;
        }

        public static void SetMousePosition(Vector3 position)
        {
            Input.mousePosition = position;
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.touchList = touches;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>Destroys every object and clears time, input, loaded resources, preferences and
        /// the plug-ins' state; the registered scenes, prefabs and art stay.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.DeleteAll();
            Application.openedUrls.Clear();
            QualitySettings.SetQualityLevel(3);
            Rewired.ReInput.players.Clear();
            GameAnalyticsSDK.GameAnalytics.Events.Clear();
        }
    }
}
