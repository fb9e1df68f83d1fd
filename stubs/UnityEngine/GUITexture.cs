// Stand-in for the Unity engine: the legacy GUITexture; it holds its values and draws nothing.
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }
}
