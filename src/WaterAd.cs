/*
 * Scrolls the water material's waves: each physics step adds the material's wave speed plus the
 * active aircraft's horizontal speed to a running offset, wraps it into 0..1, and writes it as
 * _WaveOffset and two translation matrices.
 */
using UnityEngine;

public class WaterAd : MonoBehaviour {
	
	private	Vector4			waveSpeed;
	private	Vector4			offset4;
	private float			waveScale;
	public float factor = 400;
	
	private Vector3 lastPosition = Vector3.zero;
	
	private Material mat;
	
	void Start()
	{
		mat = GetComponent<Renderer>().sharedMaterial;
		
		waveSpeed = mat.GetVector("WaveSpeed");
		waveScale = mat.GetFloat("_WaveScale");
		
	}
	void FixedUpdate()
	{
		// Velocity comes from the position change since the last step; on the first step
		// lastPosition is zero, so that estimate is inflated.
		Vector3 velocity = (Level.ActiveLevel.ActiveAircraft.transform.position - lastPosition) / Time.deltaTime;
		lastPosition = Level.ActiveLevel.ActiveAircraft.transform.position;
		
		float directionY = 100;
		
		Vector3 vel_on_dir = Vector3.Project(velocity, Vector3.back);
		directionY = vel_on_dir.magnitude;
		
		float directionX = 0;
		Vector3 vel_on_dirX = Vector3.Project(velocity, Vector3.right);
		directionX = vel_on_dirX.magnitude;
		
		Vector3 direction = Vector3.Cross(velocity, Vector3.back);
		
		Vector3 directionX2 = Vector3.Cross(velocity, Vector3.right);//this ones only for positive or negative determination
		
		//determine positive or negative axis
		if(directionX2.y < 0)
			directionY = -directionY;
		
		
		// The cross products' y components equal velocity.z and velocity.x, so velocity (3,0,-4)
		// gives directionX 3 and directionY -4.
		if (direction.y < 0)
			directionX = -directionX;
		
		// A larger factor slows the scrolling.
		float timeD = Time.deltaTime / factor;
		offset4 += waveSpeed * timeD;
		offset4 += new Vector4 (directionX, directionY, directionX, directionY) * timeD;
		
		
		Vector4 offsetClamped = new Vector4(Mathf.Repeat (offset4.x, 1.0f),
			Mathf.Repeat (offset4.y, 1.0f),
			Mathf.Repeat (offset4.z, 1.0f),
			Mathf.Repeat (offset4.w, 1.0f));
		
		mat.SetVector ("_WaveOffset", offsetClamped);			
		Vector3 size;
		size = new Vector3 (1 / waveScale, 1 / waveScale, 1);
		Matrix4x4 m;
		m = Matrix4x4.TRS (new Vector3 (offsetClamped.x, offsetClamped.y, 0), Quaternion.identity, size);
		mat.SetMatrix ("_WaveMatrix", m);
		
		// The second layer uses the z/w offsets and a scale 0.45 times the first.
		m = Matrix4x4.TRS (new Vector3 (offsetClamped.z, offsetClamped.w, 0), Quaternion.identity, size * 0.45f);
		mat.SetMatrix ("_WaveMatrix2", m);
	}
	
}
