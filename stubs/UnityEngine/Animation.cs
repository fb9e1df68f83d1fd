// Stand-in for the Unity engine: Animation, playing the named clips it holds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        // The clips and their names are serialized (Instantiate copies them); the states are made
        // from them on first use.
        List<AnimationClip> clips = new List<AnimationClip>();
        List<string> clipNames = new List<string>();
        [NonSerialized] Dictionary<string, AnimationState> states;

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (states == null)
                {
                    states = new Dictionary<string, AnimationState>();
                    for (int i = 0; i < clips.Count; i++) states[clipNames[i]] = new AnimationState(clips[i]);
                }
                return states;
            }
        }

        /// <summary>The state of a clip by its name; null for a name the component does not hold.</summary>
        public AnimationState this[string name]
        {
            get { return States.TryGetValue(name, out AnimationState state) ? state : null; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            int index = clipNames.IndexOf(newName);
            if (index >= 0) clips[index] = clip;
            else
            {
                clips.Add(clip);
                clipNames.Add(newName);
            }
            States[newName] = new AnimationState(clip);
        }

        /// <summary>Fades the named state in and the others out; here the switch is at once.</summary>
        public void CrossFade(string animation)
        {
            AnimationState target = this[animation];
            if (target == null) return;
            foreach (AnimationState state in States.Values)
                if (state != target) state.Stop();
            target.Play();
        }
    }
}
