// Stand-in for the Unity engine: QualitySettings, the quality level (3 unless set).
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int level = 3;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index)
        {
            level = index;
        }
    }
}
