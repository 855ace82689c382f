/*
 * Lets the role push a platform sideways while standing on it. Each fixed step, the role's change
 * in x is added to the platform's x. NowRange tracks the platform's position along its track and
 * is clamped to 0..AllRange, and the platform stops at either end. On landing both stored role
 * positions are set to the current x, so the first step adds nothing.
 */
using UnityEngine;
using fastJSON;

public class MovePlat7 : MonoBehaviour {
	
	public int circulationTime;
	public int PaltType;
	private float RolelastPosX;
	private float RolenowPosX;
	private float PlatlastPosX;
	private float PlatnowPosX;
	public float NowRange;
	public float AllRange=500;
	public float StartRange=200;
	private bool goWithGround=false;
	private bool OnPlat=false;
	private bool timedir=true;
	
	void Start () {
		OnPlat=false;
		circulationTime=0;
		NowRange=StartRange;
		PlatlastPosX=transform.position.x;
		PlatnowPosX=transform.position.x;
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
			goWithGround=false;
			OnPlat=false;
		}
		if(OnPlat)
		{
			RolenowPosX=RoleRect.instence.transform.position.x;
			if(RolelastPosX!=RolenowPosX)
			{
				float tempx;
				tempx=RolenowPosX-RolelastPosX;
				NowRange+=tempx;
				// For example, with AllRange 500, a NowRange of 490 plus a move of +20 gives 510.
				// The platform then moves 20 − 10 = 10, and NowRange is held at 500.
				if(NowRange>=0&&NowRange<=AllRange)
				{
					transform.position=new Vector3(transform.position.x+tempx,transform.position.y,transform.position.z);
				}else if(NowRange<0)
				{
					// NowRange is negative here, so subtracting it shortens the move, and the
					// platform stops exactly at 0.
					transform.position=new Vector3(transform.position.x+tempx-NowRange,transform.position.y,transform.position.z);
					NowRange=0;
				}else if(NowRange>AllRange)
				{
					transform.position=new Vector3(transform.position.x+tempx-(NowRange-AllRange),transform.position.y,transform.position.z);
					NowRange=AllRange;
				}
			}
			PlatlastPosX=PlatnowPosX;
			// The role's last x is updated only while the role is on the platform. The landing
			// callback resets it, so movement made off the platform is not applied on return.
			RolelastPosX=RolenowPosX;
		}
	}
	
	void OnCollisionEnter2D(Collision2D NowCol)
	{
		if(NowCol.transform.tag=="Role")
		{
			goWithGround=true;
			OnPlat=true;
			RolenowPosX=RoleRect.instence.transform.position.x;
			RolelastPosX=RoleRect.instence.transform.position.x;
		}
	}
	void OnCollisionStay2D(Collision2D NowCol)
	{
		if(NowCol.transform.tag=="Role")
		{
			goWithGround=true;
			OnPlat=true;
		}
	}
	void OnCollisionExit2D(Collision2D NowCol)
	{
		if(NowCol.transform.tag=="Role")
		{
			goWithGround=false;
			OnPlat=false;
		}
	}
	
	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.transform.tag=="Role")
		{
			goWithGround=false;
			OnPlat=false;
		}
	}
}
