// Stand-in for the Unity engine: AnimationClip (a blank clip lasts one second and has no curves).
namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        float lengthSeconds = 1f;

        AnimationClip() { }

        public float length { get { return lengthSeconds; } }

        /// <summary>Poses the object as the clip has it at the time; a clip without curves changes nothing.</summary>
        public void SampleAnimation(GameObject go, float time) { }
    }
}
