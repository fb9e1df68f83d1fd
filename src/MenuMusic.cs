/// <summary>
/// Implements a music "loop" - typically, responsible for intro music and followup
/// </summary>
public class MenuMusic : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioClip ClipIntro;
    public UnityEngine.AudioClip ClipNormal;

    /// <summary>
    /// Holds the audio player previously obtained from equivalent GameObject property
    /// </summary>
    private UnityEngine.AudioSource audioSource;

    /// <summary>
    /// The MonoBehaviour.Awake method stores the auto source from the game object for further reuse. This is to increase performance
    /// </summary>
    private void Awake()
    {
        audioSource = gameObject.GetComponent<UnityEngine.AudioSource>();
    }

    /// <summary>
    /// Plays the intro music (defined as ClipIntro property value). Passed "false" affects non-looping way of playing
    /// </summary>
    public void PlayIntro()
    {
        // The source is fetched again here, so this works even if called before Awake has run.
        audioSource = gameObject.GetComponent<UnityEngine.AudioSource>();
        audioSource.clip = ClipIntro;
        audioSource.loop = false;
        audioSource.Play();
    }

    /// <summary>
    /// Plays normal music in a loop. The state of the MenuMusic behaviour is set to disabled since there is nothing else
    /// is going to happen with the music from now on
    /// </summary>
    public void Play()
    {
        audioSource = gameObject.GetComponent<UnityEngine.AudioSource>();
        audioSource.clip = ClipNormal;
        audioSource.loop = true;
        audioSource.Play();
        // Disabling stops Update, so the looping tune is never restarted or checked again.
        enabled = false;
    }

    /// <summary>
    /// Unity Engine Update method gets called every screen redraw - in this case, calculates the actual time elapsed in seconds and playes the normal music
    /// if the intro has finished
    /// </summary>
    private void Update()
    {
        // Checking the clip as well means a stopped source with another clip, or none set before
        // PlayIntro, does not switch to the main tune; the switch happens only once the intro has
        // finished.
        if (!audioSource.isPlaying && audioSource.clip == ClipIntro)
        {
            Play();
        }
    }

}
