/*
 * Shows a hit marker that flies away from the player's side, grows each physics step and destroys
 * itself after about forty steps.
 */
using UnityEngine;

public class BeHitNum : MonoBehaviour {

	private int nowtime;
	private int Dir;
	// Use this for initialization
	void Start () {
		nowtime = 0;
		Dir = -1;
		if(RoleRect.instence.gameObject.transform.position.x<gameObject.transform.position.x)
		{
			Dir=1;
		}
	}
	
	void FixedUpdate () {
	
		if (nowtime > 40) {
						
						Destroy (gameObject);
				}
				nowtime++;
		// Scale is 0.6 + 0.02 × nowtime, so it grows from 0.62 at step 1 to about 1.4 by the end.
		float scale=1 + 0.02f * nowtime - 0.4f; 
		transform.localScale = new Vector3 (scale, scale, 1f);
		// The vertical speed (nowtime−5)×nowtime is negative for steps 1 to 4, for example −6 at
		// step 3. After that it turns upward.
		rigidbody2D.velocity = new Vector2(Dir*nowtime*5,(nowtime-5)*nowtime);
	}
}
