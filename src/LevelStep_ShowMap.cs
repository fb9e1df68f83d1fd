/// <summary>
/// Step that waits for the in-game map to be opened (true) or closed again (false).
/// </summary>
public class LevelStep_ShowMap : LevelStep
{
	private bool mapOpen;

	public LevelStep_ShowMap(bool MapOpen)
	{
		mapOpen = MapOpen;
	}

	public override void Update()
	{
		if (Level.ActiveLevel.MapMode == mapOpen)
		{
			Accomplished = true;
			Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.Stop();
			Level.ActiveLevel.NextStep();
		}
	}
}
