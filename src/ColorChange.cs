/*
 * Fades the sprite toward black at a growing rate and snaps it back to white once red is near
 * zero. It also bobs the object vertically and tilts it over time.
 */
using UnityEngine;

public class ColorChange : MonoBehaviour {
		
	private float factor;
	private float initialtime;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		
		float hight=30f;
		float angle=0.1f;
		float ferq=1f;
		// factor grows by 0.0005 each step, so each blend toward black is stronger than the last.
		// The reset sets it back to 0.
		factor = factor + 0.0005f;
		if(gameObject.GetComponent<SpriteRenderer>().material.color.r<=0.001)
		{
			factor=0;
			gameObject.GetComponent<SpriteRenderer>().material.color=Color.white;
		}
		gameObject.GetComponent<SpriteRenderer>().material.color=(1 - factor) * gameObject.GetComponent<SpriteRenderer>().material.color + factor * Color.black;
		// Height is 30·cos²(2πt), which moves between 0 and 30 and repeats every half second with
		// ferq 1.
		transform.position=new Vector3(transform.position.x,hight*Mathf.Pow(Mathf.Cos(2f*Mathf.PI*ferq*(Time.time-initialtime)),2),transform.position.z);
		// EulerAngles takes radians, so the tilt stays within ±0.1 rad.
		transform.rotation=Quaternion.EulerAngles(0,0,angle*Mathf.Cos(2*Mathf.PI*ferq*Mathf.Sin(Time.time-initialtime)));

	}
}
