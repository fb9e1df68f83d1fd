// Stand-in for the Unity engine: TextMesh; it holds its text and draws nothing.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text = string.Empty;
    }
}
