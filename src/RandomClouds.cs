using UnityEngine;
public class RandomClouds : MonoBehaviour
{
	public float HalfSideWidth=200.0f;
	public int Quantity=20;
	public float HeightMin=200.0f;
	public float HeightMax=200.0f;
	void Start(){
		System.Random System_Random = new System.Random();
		ParticleEmitter pemit =  gameObject.GetComponent<ParticleEmitter>();
		Vector3 start = transform.position;
		for (int i=0; i<Quantity; i++) {
			float sx = (float)System_Random.NextDouble ();
			float sx1 = sx*HalfSideWidth*2.0f ;
			float sz = (float)System_Random.NextDouble ();
			float sz1 = sz*HalfSideWidth*2.0f ;
			float height = Random.Range(HeightMin,HeightMax);
			// Within HalfSideWidth of the start position, e.g. 0.75 gives +100 with 200.
			transform.position=new Vector3(start.x+sx1-HalfSideWidth,height,start.z+sz1-HalfSideWidth);
			pemit.Emit ();
		}
	}
}
