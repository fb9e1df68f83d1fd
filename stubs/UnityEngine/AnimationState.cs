// Stand-in for the Unity engine: AnimationState, one named clip of an Animation and its play time.
namespace UnityEngine
{
    public sealed class AnimationState
    {
        readonly AnimationClip stateClip;
        float speedValue = 1f;
        bool playing;
        // The time into the clip at anchorTime (game time); it advances by speed while playing.
        float anchorClipTime;
        float anchorTime;

        internal AnimationState(AnimationClip clip)
        {
            stateClip = clip;
        }

        public AnimationClip clip { get { return stateClip; } }

        public float normalizedTime
        {
            get { return stateClip.length > 0f ? ClipTime() / stateClip.length : 0f; }
            set { SetClipTime(value * stateClip.length); }
        }

        public float speed
        {
            get { return speedValue; }
            set
            {
                SetClipTime(ClipTime());
                speedValue = value;
            }
        }

        /// <summary>The time into the clip. A state that has run past its end (or, playing
        /// backwards, past its start) has stopped and rewound to 0, as a clip played once does.</summary>
        float ClipTime()
        {
            if (!playing) return anchorClipTime;
            float now = anchorClipTime + (Time.time - anchorTime) * speedValue;
            if (now >= 0f && now <= stateClip.length) return now;
            playing = false;
            anchorClipTime = 0f;
            return 0f;
        }

        void SetClipTime(float clipTime)
        {
            anchorClipTime = clipTime;
            anchorTime = Time.time;
        }

        /// <summary>Plays from the current time, forwards, or back towards 0 with a negative speed.</summary>
        internal void Play()
        {
            SetClipTime(ClipTime());
            playing = true;
        }

        internal void Stop()
        {
            SetClipTime(ClipTime());
            playing = false;
        }
    }
}
