// Stand-in for the Unity engine: WWW (no network here: a request is done at once and fails).
namespace UnityEngine
{
    public class WWW : System.IDisposable
    {
        readonly string requestUrl;

        public WWW(string url)
        {
            requestUrl = url;
        }

        public string error { get { return "not reachable: " + requestUrl; } }

        /// <summary>A blank texture, as the engine gives for a failed download.</summary>
        public Texture2D texture
        {
            get { return new Texture2D(Texture.BlankSize, Texture.BlankSize, TextureFormat.RGBA32, false); }
        }

        /// <summary>Nothing is downloaded, so there is nothing to release.</summary>
        public void Dispose() { }
    }
}
