/*
 * Sets RoleRect.InWater and a drag of 10 on the role's Rigidbody2D while a "Role"-tagged collider
 * stays in this trigger, and clears InWater when it leaves.
 */
using UnityEngine;

public class Water : MonoBehaviour {
	private int WaterRoleDrag = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionStay2D(Collision2D NowCol){
		if(NowCol.transform.tag=="Role"){
		}
	}
	
	void OnTriggerExit2D(Collider2D NowCol){
		if(NowCol.transform.tag=="Role"){
			RoleRect.InWater = false;
		}
	}
	void OnTriggerStay2D(Collider2D NowCol){
		if(NowCol.transform.tag=="Role"){
			RoleRect.InWater = true;
			RoleRect.instence.rigidbody2D.drag = WaterRoleDrag;
		}
	}
}
