/*
 * Flips a platform over when the role lands on it. Contact sets OnPlat and picks the turn
 * direction from the side of the platform's centre the role is on; OnPlat then clears NowStop,
 * which starts the counter. After a delay of 10 fixed steps, the platform turns 10 degrees per
 * step with its collider off, which drops the role. When the angle reaches a multiple of 180
 * degrees, the collider comes back and the counter resets.
 */
using UnityEngine;
using fastJSON;

public class MovePlat4 : MonoBehaviour {
	
	public int circulationTime;
	public int PaltType;
	public int PaltMoveSpeedx;
	public int PaltMoveSpeedy;
	private float moveRangex;
	private float moveRangey;
	private float RolemoveRangex;
	private float RolemoveRangey;
	private float NowRotation;
	
	private bool goWithGround=false;
	private bool OnPlat=false;
	public int alltime=10;
	private bool timedir=true;
	private bool NowStop=true;
	private bool RotDir=true;
	
	void Start () {
		OnPlat=false;
		circulationTime=0;
	}
	
	
	void Update () {
		
	}
	
	void FixedUpdate () {
		PlatRun();
	}
	
	private void PlatRun(){
		RunType0();
	}
	
	private void RunType0(){
		if(RoleRect.instence.collider2D.isTrigger){
			OnPlat=false;
		}
		if(OnPlat)
		{
			NowStop=false;
		}
		if(!NowStop)
		{
			circulationTime++;
			// During the first 10 steps after contact the role can still stand on the platform.
			if(circulationTime>10)
			{
				if(RotDir)
				{
					transform.Rotate(0,0,10);
				}else
				{
					transform.Rotate(0,0,-10);
				}
				// This branch runs on the first turning step when the role is aboard. Clearing
				// OnPlat and disabling the collider means no later contact sets OnPlat again
				// during the turn. Zero drag and RoleDorp let the role fall freely.
				if(OnPlat)
				{
					RoleRect.instence.rigidbody2D.drag=0;
					RoleRect.RoleDorp=true;
				}
				OnPlat=false;
				collider2D.enabled=false;
			}
		}
		// The turn ends when the angle reaches a multiple of 180 degrees, after 18 turns of 10
		// degrees; the angle is rounded, since the turns add up with a small float error.
		if(Mathf.RoundToInt(transform.eulerAngles.z)%180==0&&!NowStop&&circulationTime>10)
		{
			collider2D.enabled=true;
			NowStop=true;
			circulationTime=0;
		}
	}
	
	void OnCollisionEnter2D(Collision2D NowCol)
	{
		if(NowCol.transform.tag=="Role")
		{
			OnPlat=true;
			// A role right of centre sets RotDir false, which turns the platform by -10 degrees
			// per step.
			if(RoleRect.instence.transform.position.x>transform.position.x)
			{
				RotDir=false;
			}
			else
			{
				RotDir=true;
			}
		}
	}
	void OnCollisionStay2D(Collision2D NowCol)
	{
		if(NowCol.transform.tag=="Role")
		{
			OnPlat=true;
			if(RoleRect.instence.transform.position.x>transform.position.x)
			{
				RotDir=false;
			}else
			{
				RotDir=true;
			}
		}
	}
	void OnCollisionExit2D(Collision2D NowCol)
	{
		if(NowCol.transform.tag=="Role")
		{
			OnPlat=false;
		}
	}
	
	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.transform.tag=="Role")
		{
			OnPlat=false;
		}
	}
}
