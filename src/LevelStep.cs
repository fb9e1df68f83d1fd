using UnityEngine;

/// <summary>
/// One objective of a level. The level starts it when it becomes the current step (its message and
/// radio clip go out then) and updates it every physics step while playing; the step sets
/// Accomplished and calls Level.NextStep() once its condition is met.
/// </summary>
public abstract class LevelStep
{
	public string TargetName = string.Empty;
	public GameObject TargetGO;
	public float Distance;
	public float AltLimit;
	public float Duration;
	public bool Accomplished;
	/// <summary>Set by the steps that wait for their message to be shown and then closed.</summary>
	public bool Displayed;

	public string Message = string.Empty;
	public float MessageDelay;
	public float MessageDuration = 10f;
	public string AudioClipName = string.Empty;

	public virtual void Start()
	{
		if (!string.IsNullOrEmpty(Message))
			Level.ActiveLevel.ShowMessage(Message, MessageDuration, MessageDelay);
		if (!string.IsNullOrEmpty(AudioClipName))
			Level.ActiveLevel.Gui.GetComponentInChildren<AudioRadio>().AddAudioMessage(AudioClipName);
	}

	/// <summary>
	/// Steps completed by an event (a gate passed) keep this empty update.
	/// </summary>
	public virtual void Update()
	{
	}

	/// <summary>
	/// True once the step's message has been shown and then closed.
	/// </summary>
	protected bool MessageDone()
	{
		GUIMessage message = Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage;
		if (!Displayed)
		{
			Displayed = message.gameObject.activeSelf;
			return false;
		}
		return !message.gameObject.activeSelf;
	}
}
