/*
 * Plays voice clips loaded from Resources under "Audio/<name>" through the attached AudioSource,
 * with room for one queued clip. AddAudioMessage plays at once when idle; otherwise it stores the
 * name in SecondaryMessage, replacing any name already stored. Update waits for the current clip
 * to end, plays the stored one, and disables the component once nothing is stored.
 * AddAudioOkMessage plays a random clip only during play and only when idle, and is otherwise
 * dropped.
 */
using System;
using UnityEngine;

public class AudioRadio : MonoBehaviour
{
	[HideInInspector]
	public string SecondaryMessage = string.Empty;

	private string[] OkMessages = new string[] {
		"ok1",
		"ok2",
		"ok3",
		"ok4"
	};

	private void Start()
	{
		// When the radio is off, volume is set to 0 but clips are still loaded and played
		// silently.
		if (Master.AudioRadioEnabled) {
			GetComponent<AudioSource>().volume = 0.7f;
		} else {
			GetComponent<AudioSource>().volume = 0;
		}
	}

	private void Update()
	{
		if (!GetComponent<AudioSource>().isPlaying) {
			if( string.IsNullOrEmpty( SecondaryMessage ) ) {
				// Disabling stops this polling until an Add method sets enabled back to true.
				enabled = false;
				return;
			}

			GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(string.Format("Audio/{0}", SecondaryMessage));
			GetComponent<AudioSource>().Play ();
			// Clearing after Play means the next time playback ends, the empty check disables the
			// component.
			SecondaryMessage = string.Empty;
		}
	}

	public void AddAudioOkMessage()
	{
		if (Master.GameState != eGameState.PLAYING) {
			return;
		}
		// The integer Random.Range excludes its upper bound, so the index is 0 to 3.
		string okMessage = OkMessages[ UnityEngine.Random.Range( 0, OkMessages.Length ) ];

		if (!GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(string.Format( "Audio/{0}", okMessage ));
			GetComponent<AudioSource>().Play ();
			enabled = true;
		}
	}

	public void AddAudioMessage(string message) 
	{
		if (GetComponent<AudioSource>().isPlaying) {
			SecondaryMessage = message;
			return;
		}

		GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(string.Format("Audio/{0}", message));
		GetComponent<AudioSource>().Play ();
		enabled = true;
	}
}
