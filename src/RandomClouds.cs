/*
 * At Start, scatters Quantity cloud particles by moving the emitter to random points in a square
 * around its start and emitting once at each point. The object stays at the last point.
 */
using UnityEngine;
public class RandomClouds : MonoBehaviour
{
	public float HalfSideWidth=200.0f;
	public int Quantity=20;
	public float HeightMin=200.0f;
	public float HeightMax=200.0f;
	void Start(){
		System.Random random = new System.Random();
		ParticleEmitter emitter =  gameObject.GetComponent<ParticleEmitter>();
		Vector3 start = transform.position;
		for (int i=0; i<Quantity; i++) {
			float randomX = (float)random.NextDouble ();
			float offsetX = randomX*HalfSideWidth*2.0f ;
			float randomZ = (float)random.NextDouble ();
			float offsetZ = randomZ*HalfSideWidth*2.0f ;
			// Height uses Unity's Random, separate from the System.Random used for x and z. Equal
			// min and max gives a flat layer.
			float height = Random.Range(HeightMin,HeightMax);
			// Within HalfSideWidth of the start position, e.g. 0.75 gives +100 with 200.
			transform.position=new Vector3(start.x+offsetX-HalfSideWidth,height,start.z+offsetZ-HalfSideWidth);
			emitter.Emit ();
		}
	}
}
