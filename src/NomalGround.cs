/*
 * Switches the role back to a solid collider when it touches ground. A Floor does this on any
 * contact, while a ThFloor does it only when RoleRect.jumpUp is -1; both set FloorType to 0.
 * During contact, the role's velocity is zeroed if it is grounded in one of the listed jump, fall
 * or attack states. In every other case its drag is set to 0.
 */
using UnityEngine;
using Defs;
using fastJSON;

public class NomalGround : MonoBehaviour {
	private int NomalRoleDrag=10000;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionExit2D(Collision2D NowCol)
	{
	}
	void OnTriggerExit2D(Collider2D coll)
	{
	}

	void OnCollisionEnter2D(Collision2D NowCol)
	{
		if(NowCol.gameObject.tag=="Role")
		{
			if(gameObject.tag=="Floor")
			{
				RoleRect.instence.collider2D.isTrigger=false;
				RoleRect.FloorType=0;
			}else if(gameObject.tag=="ThFloor"&&RoleRect.jumpUp==-1)
			{
				RoleRect.instence.collider2D.isTrigger=false;
				RoleRect.FloorType=0;
			}
		}
	}
	/// <summary>
	/// This repeats the collision rules, since a role whose collider is a trigger raises trigger
	/// events rather than collision events.
	/// </summary>
	void OnTriggerEnter2D(Collider2D NowCol)
	{
		if(NowCol.gameObject.tag=="Role")
		{
			if(gameObject.tag=="Floor")
			{
				RoleRect.instence.collider2D.isTrigger=false;
				RoleRect.FloorType=0;
			}else if(gameObject.tag=="ThFloor"&&RoleRect.jumpUp==-1)
			{
				RoleRect.instence.collider2D.isTrigger=false;
				RoleRect.FloorType=0;
			}
		}
	}
	void OnCollisionStay2D(Collision2D NowCol)
	{
		if(NowCol.gameObject.tag=="Role")
		{
			if(gameObject.tag=="Floor"||gameObject.tag=="ThFloor")
			{
				if(RoleControl.NowHeroState==NomalAction.Jump
				   ||RoleControl.NowHeroState==NomalAction.FullJump
				   ||RoleControl.NowHeroState==NomalAction.Fall
				   ||RoleControl.NowHeroState==NomalAction.Rise
				   ||RoleControl.NowHeroState==NomalAction.ThrowAni
				   ||RoleControl.NowHeroState==NomalAction.Attack1
				   ||RoleControl.NowHeroState==NomalAction.Attack2
				   ||RoleControl.NowHeroState==NomalAction.Attack3
				   ||RoleControl.NowHeroState==NomalAction.SkillAttack)
				{
					if(RoleRect.Grounded)
					{
						// Zeroing both velocity components stops any slide the role carries into
						// the landing.
						RoleRect.instence.rigidbody2D.velocity=new Vector2(0,0);
					}else
					{
						RoleRect.instence.rigidbody2D.drag=0;
					}
				}else
				{
					RoleRect.instence.rigidbody2D.drag=0;
				}
			}
		}
	}
}
