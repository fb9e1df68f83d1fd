/// <summary>
/// Phase of the running level: the intro before the player takes control, play, and the end
/// once the mission is won or lost.
/// </summary>
public enum eGameState
{
    INTRO,
    PLAYING,
    END
}
