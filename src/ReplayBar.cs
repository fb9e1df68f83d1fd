/*
 * Stretches a progress bar to match replay progress, except on network clients.
 */
using UnityEngine;

public class ReplayBar : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        transform.localScale = new Vector3(0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (!Network.isClient)
        {
            float progress = ((Level_Replay)Level.ActiveLevel).replayIndex / (float)((Level_Replay)Level.ActiveLevel).ReplayFrameCount;
            transform.localScale = new Vector3(progress, 1, 1);
            // Shifting by half the missing width keeps the left edge at -0.5; for progress 0.25
            // the bar is 0.25 wide and centred at -0.375.
            transform.localPosition = new Vector3(-(1 - progress) / 2, 0, 0);
        }
    }
}
