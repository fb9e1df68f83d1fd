using UnityEngine;

public class MoveObject : MonoBehaviour
{
	public float SpeedX;
	public float SpeedY;
	public float SpeedZ;

	void Start()
	{
		// Set the center of mass as default
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 0, 0);
	}
	
	void FixedUpdate()
	{
		// Velocity is overwritten every physics step, so forces and collisions cannot change the
		// motion.
		GetComponent<Rigidbody>().velocity = new Vector3(this.SpeedX, this.SpeedY, this.SpeedZ);
	}
}
