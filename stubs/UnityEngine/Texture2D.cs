// Stand-in for the Unity engine: Texture2D, holding its pixels bottom row first.
using System;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        internal TextureFormat format = TextureFormat.RGBA32;
        internal Color[] pixels;

        Texture2D() : this(BlankSize, BlankSize, TextureFormat.RGBA32, false) { }

        /// <summary>
        /// In this stub mipChain is ignored and only one level of pixels exists; Unity allocates a
        /// mip chain when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Reset(width, height, textureFormat);
        }

        internal void Reset(int width, int height, TextureFormat textureFormat)
        {
            pixelWidth = width;
            pixelHeight = height;
            format = textureFormat;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Stored(default(Color));
        }

        /// <summary>A colour as the format keeps it: 8 bits a channel, no alpha in RGB24.</summary>
        Color Stored(Color c)
        {
            return new Color(Byte(c.r), Byte(c.g), Byte(c.b), format == TextureFormat.RGB24 ? 1f : Byte(c.a));
        }

        static float Byte(float v)
        {
            return (float)Math.Round(Mathf.Clamp01(v) * 255f) / 255f;
        }

        int Wrap(int i, int size)
        {
            if (wrapMode == TextureWrapMode.Clamp) return i < 0 ? 0 : i >= size ? size - 1 : i;
            int m = i % size;
            return m < 0 ? m + size : m;
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[Wrap(y, pixelHeight) * pixelWidth + Wrap(x, pixelWidth)];
        }

        /// <summary>Bilinear filtering at normalized coordinates, texel centres at (i + 0.5) / size,
        /// wrapped or clamped as the wrap mode says.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * pixelWidth - 0.5f;
            float y = v * pixelHeight - 0.5f;
            int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
            float fx = x - x0, fy = y - y0;
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(bottom, top, fy);
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            Color[] block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(pixels, (y + row) * pixelWidth + x, block, row * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            SetPixels(0, 0, pixelWidth, pixelHeight, colors);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
            for (int row = 0; row < blockHeight; row++)
                for (int col = 0; col < blockWidth; col++)
                    pixels[(y + row) * pixelWidth + x + col] = Stored(colors[row * blockWidth + col]);
        }

        void CheckBlock(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > pixelWidth || y + blockHeight > pixelHeight)
                throw new ArgumentException("Texture block (" + x + ", " + y + ", " + blockWidth + ", " + blockHeight + ") is outside the " + pixelWidth + "x" + pixelHeight + " texture");
        }

        /// <summary>Uploads the pixels to the graphics card; here they are already where they are read.</summary>
        public void Apply() { }
    }
}
