/// <summary>
/// Step done when the aircraft flies through the gate TargetGO: the gate's trigger calls Pass().
/// </summary>
public class LevelStep_Gate : LevelStep
{
	public void Pass()
	{
		Accomplished = true;
		Level.ActiveLevel.NextStep();
	}
}
