/// <summary>
/// Implements a "typing" message displayer
/// </summary>
public class MenuMessage : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Label electable soruce
    /// </summary>
    public UILabel Label;
    /// <summary>
    /// Message background source
    /// </summary>
    public UISprite Background;
    /// <summary>
    /// Message string (to hold a message while partial messages are being displayed
    /// </summary>
    private string messageText;
    /// <summary>
    /// How much time elapsed as shown since Update method
    /// </summary>
    private float timeElapsed;
    /// <summary>
    /// How much time elapsed before anything is displayed
    /// </summary>
    private float delay;
    /// <summary>
    /// How much time will it take to display a full message
    /// </summary>
    private float duration;
    /// <summary>
    /// How many chars should be displayed per second
    /// </summary>
    public float CharsPerSecond = 40;
    /// <summary>
    /// Holds a value of the last timeframe since Update method call
    /// </summary>
    float lastTime;
    /// <summary>
    /// p Laze Update method is called every screeen redraw, 
    /// </summary>
    void Update()
    {
        //Calculate time elapsed
        float deltaTime = UnityEngine.Time.realtimeSinceStartup - lastTime;
        // Real time is used instead of scaled game time, so typing keeps running while the game is
        // paused or time-scaled.
        lastTime = UnityEngine.Time.realtimeSinceStartup;
        timeElapsed += deltaTime; //Add it to the overall


        //If the time ellapsed from the message start is > then what it took to populate the message, just blank the screen
        if (timeElapsed >= delay)
        {
            // duration here is the end time measured from the call, delay included, so typing and
            // showing the full text both end by then.
            if (timeElapsed < duration)
            {
                int PosBegins = messageText.Length;
                // Example: at 40 chars per second, 0.5 s after the delay gives 20 characters; once
                // that reaches the message length the whole text stays.
                if (UnityEngine.Mathf.FloorToInt((timeElapsed - delay) * CharsPerSecond) < PosBegins)
                {
                    PosBegins = UnityEngine.Mathf.FloorToInt((timeElapsed - delay) * CharsPerSecond);
                    // The typing sound plays only while characters are still being added and the
                    // game is not paused.
                    if (!Master.Paused) //This is to avoid problems with adding or removing missions or boosters sounds.
                    {
                        if (!transform.GetComponent<UnityEngine.AudioSource>().isPlaying)
                        {
                            transform.GetComponent<UnityEngine.AudioSource>().Play();
                        }
                    }
                    else
                    {
                        if (transform.GetComponent<UnityEngine.AudioSource>().isPlaying)
                            transform.GetComponent<UnityEngine.AudioSource>().Stop();
                    }
                }
                else
                {
                    // The sound stops as soon as the full text is shown, even though the box stays
                    // visible until duration runs out.
                    if (transform.GetComponent<UnityEngine.AudioSource>().isPlaying)
                        transform.GetComponent<UnityEngine.AudioSource>().Stop();
                }
                // Zero characters leaves the label as it was, which is empty right after a
                // DisplayMessage call.
                if (PosBegins > 0)
                {
                    Label.text = messageText.Substring(0, PosBegins);
                }
            }
            else
            {
                // The label is cleared before the object is deactivated, so a later show never
                // starts with old text.
                Label.text = string.Empty;
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Displays message with a tonly duration parameter - typically used for thinks like "LIFE+3"
    /// </summary>
    /// <param name="messageText"></param>
    /// <param name="duration"></param>
    public void DisplayMessage(string messageText, float duration)
    {
        gameObject.SetActive(true);
        lastTime = UnityEngine.Time.realtimeSinceStartup;
        timeElapsed = 0;
        delay = 0;
        this.messageText = messageText;
        // A zero or negative duration falls back to 2000, which is read as seconds like
        // timeElapsed, so the box stays up a long time.
        this.duration = duration > 0 ? duration : 2000;
        Label.text = string.Empty;
    }

    /// <summary>
    /// Displays messafe wit both, delay and duration parameters
    /// </summary>
    /// <param name="messageText"></param>
    /// <param name="duration"></param>
    /// <param name="delay"></param>
    public void DisplayMessage(string messageText, float duration, float delay)
    {
        gameObject.SetActive(true);
        lastTime = UnityEngine.Time.realtimeSinceStartup;
        timeElapsed = 0;
        this.delay = delay;
        this.messageText = messageText;
        // The delay is added because timeElapsed counts from the call, not from when typing
        // starts; e.g. duration 3, delay 1 hides at 4 s.
        this.duration = duration > 0 ? duration + delay : 2000;
        Label.text = string.Empty;
    }

    /// <summary>
    /// Truncates the current message display and gets the message box hidden
    /// </summary>
    public void HideMessagge()
    {
        gameObject.SetActive(false);
    }
}
