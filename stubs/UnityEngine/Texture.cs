// Stand-in for the Unity engine: Texture (size and wrap mode), TextureFormat and TextureWrapMode.
namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Texture : Object
    {
        // Blank art (a texture that no file holds) is this many pixels square.
        internal const int BlankSize = 8;

        internal int pixelWidth = BlankSize;
        internal int pixelHeight = BlankSize;

        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;

        protected Texture() { }

        public int width { get { return pixelWidth; } }
        public int height { get { return pixelHeight; } }
    }
}
