// Stand-in for the Unity engine: RenderSettings, the scene's fog; held, drawn by nothing.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog;
        public static float fogDensity = 0.01f;
    }
}
