// Stand-in for the Rewired input plug-in: Player, whose axes and buttons are read by action name.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public class Player
    {
        readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        // Each button held down, with the frame count at the time it was pressed.
        readonly Dictionary<string, int> buttonsDown = new Dictionary<string, int>();

        public float GetAxis(string actionName)
        {
            return axes.TryGetValue(actionName, out float value) ? value : 0f;
        }

        public bool GetButton(string actionName)
        {
            return buttonsDown.ContainsKey(actionName);
        }

        /// <summary>
        /// True only during the first frame that runs after the press. The host presses between
        /// frames, and a frame counts itself at its start, so that frame's count is the press's + 1.
        /// </summary>
        public bool GetButtonDown(string actionName)
        {
            return buttonsDown.TryGetValue(actionName, out int pressFrame) && Time.frameCount == pressFrame + 1;
        }

        /// <summary>Host only: sets the value of an axis action.</summary>
        public void SetAxis(string actionName, float value)
        {
            axes[actionName] = value;
        }

        /// <summary>Host only: presses or releases a button action; pressing a held button changes nothing.</summary>
        public void SetButton(string actionName, bool down)
        {
            if (!down) buttonsDown.Remove(actionName);
            else if (!buttonsDown.ContainsKey(actionName)) buttonsDown[actionName] = Time.frameCount;
        }
    }
}
