// Stand-in for the Unity engine: ImageConversion.LoadImage, decoding PNG (and JPG) data into a texture.
using StbImageSharp;

namespace UnityEngine
{
    public static class ImageConversion
    {
        /// <summary>Replaces the texture's size and pixels with the image's (format RGBA32);
        /// false if the data is no image.</summary>
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            }
            catch (System.Exception)
            {
                return false;
            }
            tex.Reset(image.Width, image.Height, TextureFormat.RGBA32);
            byte[] bytes = image.Data;
            for (int row = 0; row < image.Height; row++)
            {
                // Image rows run top-down, texture rows bottom-up.
                int source = (image.Height - 1 - row) * image.Width * 4;
                for (int col = 0; col < image.Width; col++)
                {
                    int i = source + col * 4;
                    tex.pixels[row * image.Width + col] = new Color(bytes[i] / 255f, bytes[i + 1] / 255f, bytes[i + 2] / 255f, bytes[i + 3] / 255f);
                }
            }
            return true;
        }
    }
}
