/// <summary>
/// Step that only tells the player something: done once its message has been shown and closed.
/// </summary>
public class LevelStep_Message : LevelStep
{
	public override void Update()
	{
		if (MessageDone())
		{
			Accomplished = true;
			Level.ActiveLevel.NextStep();
		}
	}
}
