/*
 * Types a message into a label at CharsPerSecond characters per second after an optional delay,
 * with a typing sound, and deactivates itself once the end time passes. DisplayMessage stores the
 * text and timing, clears the label and activates the object; Update advances on unscaled real
 * time and has no pause or game-state check, so the text keeps appearing while paused; Stop clears
 * and hides it.
 */
using UnityEngine;

///<summary>
///GAME CLASS
/// - Basic in-game game message.
///</summary>
public class GUIMessageIntro : MonoBehaviour
{
    public UILabel Label;
    private string messageText;
    private float timeElapsed;
    private float delay;
    private float duration;
    private float lastTime;
    public float CharsPerSecond = 40f;

    void Update()
    {
        // Real time ignores Time.timeScale, and resetting lastTime in DisplayMessage keeps time
        // spent inactive out of the first frame.
        float dt = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;

        timeElapsed += dt;

        if (timeElapsed >= delay)
        {
            if (timeElapsed < duration)
            {
                int charsShown = messageText.Length;
                // Example: at 40 characters per second, 0.5 seconds past the delay gives 20
                // characters; once that count reaches the text length the whole text stays shown
                // and the sound stops.
                if (Mathf.FloorToInt((timeElapsed - delay) * CharsPerSecond) < charsShown)
                {
                    charsShown = Mathf.FloorToInt((timeElapsed - delay) * CharsPerSecond);

                    // While paused the text still advances but the typing sound is stopped.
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

                // The count is 0 in the first frames, so the label is left empty rather than set.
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
        this.duration = (duration > 0f) ? duration : 2000f;

        Label.text = string.Empty;
        gameObject.SetActive(true);
    }

    public void DisplayMessage(string messageText, float duration, float delay)
    {
        lastTime = Time.realtimeSinceStartup;
        timeElapsed = 0f;
        this.delay = delay;
        this.messageText = messageText;
        // The end time is measured from this call, so the delay is added; a non-positive duration
        // becomes 2000 seconds without the delay.
        this.duration = (duration > 0f) ? duration + delay : 2000f;

        Label.text = string.Empty;
        gameObject.SetActive(true);
    }

    public void Stop()
    {
        Label.text = string.Empty;
        gameObject.SetActive(false);
    }
}
