/*
 * Types MessageText into the attached GUIText at CharsPerSecond after Delay seconds, putting each
 * sentence on its own line, and once Duration runs out hides the GUIText and GUITexture and
 * disables itself. Duration counts down from the first step, so the delay is part of it rather
 * than added to it.
 */
using UnityEngine;

///<summary>
///GAME CLASS
/// - Basic text message. Stays on the screen until its duration stops.
///</summary>
public class GUIMessagebox : MonoBehaviour
{
    public string MessageText;
    public float Duration = 0f;
    public float Delay = 0f;
    private float timeElapsed;
    public float CharsPerSecond = 40f;

    void FixedUpdate()
    {
        if (Duration <= 0f)
        {
            GetComponent<GUIText>().enabled = false;
            GetComponent<GUITexture>().enabled = false;
            enabled = false;
            return;
        }
        // Inside FixedUpdate, Time.deltaTime is the fixed step length.
        Duration = (Duration - Time.deltaTime);

        if (Delay <= 0f)
        {
            GetComponent<GUIText>().enabled = true;
            GetComponent<GUITexture>().enabled = true;
            // The typing clock only runs once the delay is over, so the text starts from its first
            // character.
            timeElapsed += Time.deltaTime;
        }
        else
        {
            Delay = (Delay - Time.deltaTime);
        }

        int charsShown = MessageText.Length;
        if (Mathf.FloorToInt(timeElapsed * CharsPerSecond) < charsShown)
        {
            charsShown = Mathf.FloorToInt(timeElapsed * CharsPerSecond);

            if (!Master.Paused)
            {
                if (!GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().Play();
                }
            }
            else
            {
                if (GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().Stop();
                }
            }
        }
        else
        {
            if (GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Stop();
            }
        }

        if (charsShown > 0)
        {
            // Each sentence typed so far goes on its own line.
            string[] sentences = MessageText.Substring(0, charsShown).Split(new char[]
            {
                '.'
            });
            // Example: typed text "Go. Now." splits into "Go", " Now" and an empty last part, and
            // joins back as "Go." newline " Now." newline.
            GetComponent<GUIText>().text = string.Join(".\n", sentences);
        }
    }
}
