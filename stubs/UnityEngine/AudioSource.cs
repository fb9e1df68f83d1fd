// Stand-in for the Unity engine: AudioSource, keeping its play state in real time, as the engine
// plays audio whatever Time.timeScale is.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        AudioClip clipValue;
        public float volume = 1f;
        public bool loop;
        float pitchValue = 1f;

        // The clip position (seconds into the clip) at anchorTime, and whether it advances.
        [NonSerialized] bool playing;
        [NonSerialized] float anchorPosition;
        [NonSerialized] float anchorTime;

        /// <summary>Setting the clip stops the source.</summary>
        public AudioClip clip
        {
            get { return clipValue; }
            set
            {
                clipValue = value;
                Stop();
            }
        }

        public float pitch
        {
            get { return pitchValue; }
            set
            {
                Anchor();
                pitchValue = value;
            }
        }

        float Position
        {
            get { return playing ? anchorPosition + (Time.realtimeSinceStartup - anchorTime) * Math.Abs(pitchValue) : anchorPosition; }
        }

        void Anchor()
        {
            anchorPosition = Position;
            anchorTime = Time.realtimeSinceStartup;
        }

        /// <summary>True while a clip plays: a looping clip until stopped, another until it has run
        /// out (its length divided by |pitch|).</summary>
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Position < clip.length); }
        }

        /// <summary>Plays the clip from its start, or from where Pause left it.</summary>
        public void Play()
        {
            if (!playing && anchorPosition > 0f && clip != null && anchorPosition < clip.length)
            {
                anchorTime = Time.realtimeSinceStartup;
                playing = true;
                return;
            }
            anchorPosition = 0f;
            anchorTime = Time.realtimeSinceStartup;
            playing = true;
        }

        public void Stop()
        {
            playing = false;
            anchorPosition = 0f;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            Anchor();
            if (loop && clip != null) anchorPosition %= clip.length;
            playing = false;
        }
    }
}
