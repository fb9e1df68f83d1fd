/*
 * Counts Delay down each physics step and, once it reaches zero or below, destroys the object and
 * invokes Destroyed.
 */
using UnityEngine;

public class TimeDestroyer : MonoBehaviour
{ 
	
	public float Delay;
	
	[HideInInspector]
	public OnDestroyed Destroyed;

	private void FixedUpdate()
	{
		if (Delay <= 0)
		{
			Destroy(gameObject);

			if (Destroyed != null)
				Destroyed();
		}
		
		Delay -= Time.deltaTime;
	}
	
}
