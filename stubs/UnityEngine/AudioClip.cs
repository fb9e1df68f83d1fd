// Stand-in for the Unity engine: AudioClip (a blank clip lasts one second).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float lengthSeconds = 1f;

        AudioClip() { }

        public float length { get { return lengthSeconds; } }
    }
}
