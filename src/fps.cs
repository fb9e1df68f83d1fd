using UnityEngine;

public class fps : MonoBehaviour
{

	float updateInterval = 0.5F;
	/// <summary>
	/// Sums timeScale / deltaTime each frame, so the result is scaled by timeScale.
	/// </summary>
	private float accum = 0; // FPS accumulated over the interval
	private float frames = 0;
	// Frames drawn over the interval
	private float timeleft;
	// Left time for current interval

	void Start()
	{
		// Without a GUIText there is nowhere to draw, so the script turns itself off.
		if (!GetComponent<GUIText>())
		{
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;

	}

	void Update()
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale / Time.deltaTime;
		++frames;


		if (timeleft <= 0.0f)
		{
			// Average rate over the interval, no decimals; e.g. 30 frames at 60 each shows 60.
			GetComponent<GUIText>().text ="\n" + (accum / frames).ToString("f0");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;

		
		}
	}
}
