// Stand-in for the Unity engine: the legacy GUIText; it holds its values and draws nothing.
namespace UnityEngine
{
    public class GUIText : Behaviour
    {
        public string text = string.Empty;
        public Material material;
    }
}
