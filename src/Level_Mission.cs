/// <summary>
/// A level played from a mission's scenario; UnlockLevel is the mission that winning it opens.
/// </summary>
public class Level_Mission : Level
{
	public int UnlockLevel;
}
