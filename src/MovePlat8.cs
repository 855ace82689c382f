/*
 * Acts as a spring: when the role enters its trigger while falling, the role's vertical velocity
 * becomes 1000. The role's jump counter and jump action are set as well.
 */
using UnityEngine;
using fastJSON;

public class MovePlat8 : MonoBehaviour {

	void Start () {
		
	}

	void Update () {

	}

	void OnTriggerEnter2D(Collider2D NowCol)
	{
		if(NowCol.transform.tag=="Role")
		{
			if(RoleRect.instence.rigidbody2D.velocity.y<0){
				RoleRect.instence.rigidbody2D.velocity = new Vector2( 
					RoleRect.instence.rigidbody2D.velocity.x, 1000);
				RoleControl.dobleJump=3;
				RoleControl.instence.changeAction((int)RoleControl.HeroState.HeroJump1);
			}

		}
	}

}
