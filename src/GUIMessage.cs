/*
 * Shows a message by typing it out at CharsPerSecond characters per second, optionally after a
 * delay, with a background and a bar that shrinks as the display time runs out. A caller starts it
 * with a DisplayMessage overload, which resets the timers, hides the background and bar and
 * activates the object. Update then advances a clock on unscaled real time, reveals the text,
 * plays a typing sound while characters are still appearing, and deactivates the object once the
 * end time passes or the game leaves play; Stop hides it at once.
 */
using UnityEngine;

///<summary>
///GAME CLASS
/// - Basic text message with an optional progress bar.
///</summary>
public class GUIMessage : MonoBehaviour
{
    public UILabel Label;
    public UISprite Background;
    public UISprite Bar;
    private string messageText;
    private float timeElapsed;
    private float delay;
    private float duration;
    private float lastTime;
    public float CharsPerSecond = 40f;

    void Update()
    {
        if (Master.Paused || Master.GameState != eGameState.PLAYING)
        {
            Label.text = string.Empty;
            gameObject.SetActive(false);
            return;
        }

        // Real time keeps the pace independent of Time.timeScale, and DisplayMessage resets
        // lastTime so the first frame does not count time spent inactive.
        float dt = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;

        timeElapsed += dt;

        if (timeElapsed >= delay)
        {
            // duration is an absolute end time on the same clock as timeElapsed, with any delay
            // already added.
            if (timeElapsed < duration)
            {
                Background.enabled = true;
                Bar.enabled = true;

                // Example: delay 1 and duration 5 store an end time of 6, so at 3.5 seconds the
                // bar is 610 * (1 - 2.5 / 5) = 305 wide; end times of 2000 or more leave the bar
                // at full width.
                if (duration < 2000f)
                    Bar.width = (Mathf.FloorToInt(610f * (1f - ((timeElapsed - delay) / (duration - delay)))));

                int charsShown = messageText.Length;
                if (Mathf.FloorToInt((timeElapsed - delay) * CharsPerSecond) < charsShown)
                {
                    charsShown = Mathf.FloorToInt((timeElapsed - delay) * CharsPerSecond);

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

                // In the first frames the count is 0, so the label stays empty instead of being
                // set.
                if (charsShown > 0)
                {
                    Label.text = messageText.Substring(0, charsShown);
                }
            }
            else
            {
                Label.text = string.Empty;
                gameObject.SetActive(false);
            }
        }
    }

    public void DisplayMessage(string messageText, float duration)
    {
        lastTime = Time.realtimeSinceStartup;
        timeElapsed = 0f;
        delay = 0f;
        this.messageText = messageText;
        // A non-positive duration stores 2000 seconds, which keeps the message up and the bar
        // full.
        this.duration = (duration > 0f) ? duration : 2000f;

        Label.text = string.Empty;
        Background.enabled = false;
        Bar.enabled = false;
        Bar.width = 610;
        gameObject.SetActive(true);
    }

    public void DisplayMessage(string messageText, float duration, float delay)
    {
        lastTime = Time.realtimeSinceStartup;
        timeElapsed = 0f;
        this.delay = delay;
        this.messageText = messageText;
        this.duration = (duration > 0f) ? duration + delay : 2000f;

        Label.text = string.Empty;
        Background.enabled = false;
        Bar.enabled = false;
        Bar.width = 610;
        gameObject.SetActive(true);
    }

    public void Stop()
    {
        Label.text = string.Empty;
        gameObject.SetActive(false);
    }
}
