// Stand-in for the Unity engine: Material, holding its shader and the property values read back by name.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a material's shader and its color, float, vector and texture scale and offset values
    /// in dictionaries keyed by property name, and the copy constructor duplicates each dictionary;
    /// SetMatrix and SetTexture discard their values here, unlike Unity, which stores them on the
    /// material.
    /// </summary>
    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        Material() { }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            vectors = new Dictionary<string, Vector4>(source.vectors);
            textureScales = new Dictionary<string, Vector2>(source.textureScales);
            textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
        }

        // A property never set reads as zero, as one the shader lacks.
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color value) ? value : default(Color); }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float value) ? value : 0f; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public Vector4 GetVector(string name) { return vectors.TryGetValue(name, out Vector4 value) ? value : default(Vector4); }
        public void SetVector(string name, Vector4 value) { vectors[name] = value; }
        public void SetMatrix(string name, Matrix4x4 value) { }
        public void SetTexture(string name, Texture value) { }
        public void SetTextureScale(string name, Vector2 value) { textureScales[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { textureOffsets[name] = value; }
        public Vector2 GetTextureScale(string name) { return textureScales.TryGetValue(name, out Vector2 value) ? value : new Vector2(1f, 1f); }
        public Vector2 GetTextureOffset(string name) { return textureOffsets.TryGetValue(name, out Vector2 value) ? value : default(Vector2); }
    }
}
