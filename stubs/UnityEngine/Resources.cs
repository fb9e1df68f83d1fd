// Stand-in for the Unity engine: Resources.Load finds a prefab the host registered, else a data
// file under the output's Resources/ folder, else blank art of a type the host registered for the
// path's prefix, else null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data = new byte[0];

        internal TextAsset(byte[] bytes)
        {
            data = bytes;
        }

        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static readonly List<(string prefix, Type type)> blankArt = new List<(string, Type)>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] dataExtensions = { ".json", ".txt", ".bytes", ".png" };

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (loaded.TryGetValue(path, out Object cached) && cached && Fits(cached, systemTypeInstance)) return cached;
            Object found = Find(path, systemTypeInstance);
            if (found != null)
            {
                found.name = Path.GetFileName(path);
                loaded[path] = found;
            }
            return found;
        }

        static bool Fits(Object found, Type type)
        {
            return type == null || type.IsInstanceOfType(found);
        }

        static Object Find(string path, Type type)
        {
            if (prefabBuilders.TryGetValue(path, out Func<GameObject> build) && Fits(typeof(GameObject), type))
            {
                Engine.Mode previous = Engine.mode;
                Engine.mode = Engine.Mode.Asset;
                try
                {
                    return build();
                }
                finally
                {
                    Engine.mode = previous;
                }
            }
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            // In this stub a .png under Resources comes back as a TextAsset of its raw bytes, and
            // a request for Texture2D passes it by; Unity imports a .png as a Texture2D.
            foreach (string extension in dataExtensions)
            {
                string file = Path.Combine(root, path + extension);
                if (File.Exists(file) && (type == null || type == typeof(TextAsset) || type == typeof(Object)))
                    return new TextAsset(File.ReadAllBytes(file));
            }
            // Unity gives null when no asset is at the path, but for a registered prefix this stub
            // makes a blank object of the requested type or the registered one.
            foreach ((string prefix, Type artType) in blankArt)
            {
                if (!path.StartsWith(prefix)) continue;
                Type made = type != null && type != typeof(Object) ? type : artType;
                if (!typeof(Object).IsAssignableFrom(made) || typeof(Component).IsAssignableFrom(made)) continue;
                return (Object)Activator.CreateInstance(made, true);
            }
            return null;
        }

        static bool Fits(Type candidate, Type wanted)
        {
            return wanted == null || wanted.IsAssignableFrom(candidate);
        }

        /// <summary>
        /// In this stub it does nothing and returns nothing; Unity's returns an AsyncOperation and
        /// frees assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        internal static void Reset()
        {
            loaded.Clear();
        }
    }
}
