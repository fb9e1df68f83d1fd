/// <summary>
/// Step that completes once the player changes the camera view.
/// </summary>
public class LevelStep_SwitchView : LevelStep
{
	private int startView;

	public override void Start()
	{
		base.Start();
		startView = Master.CameraView;
	}

	public override void Update()
	{
		if (Master.CameraView != startView)
		{
			Accomplished = true;
			Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.Stop();
			Level.ActiveLevel.NextStep();
		}
	}
}
