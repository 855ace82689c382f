/*
 * Moves a platform along its speed vector while the role stands on it, and back again while the
 * role is away. circulationTime counts the steps taken away from the start point. It rises by one
 * each fixed step while the role is on the platform and falls back to zero otherwise, so the
 * platform returns to where it began. The collision callbacks set the two standing flags, and
 * RunType0 shifts a riding role by the same step.
 */
using UnityEngine;
using fastJSON;

public class MovePlat2 : MonoBehaviour {
	
	public int circulationTime;
	public int PaltType;
	public int PaltMoveSpeedx;
	public int PaltMoveSpeedy;
	private float moveRangex;
	private float moveRangey;
	private float RolemoveRangex;
	private float RolemoveRangey;
	private bool goWithGround=false;
	private bool OnPlat=false;
	public int alltime=10;
	private bool timedir=true;
	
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
		// A trigger role collider clears both flags, so the platform starts heading back.
		if(RoleRect.instence.collider2D.isTrigger){
			goWithGround=false;
			OnPlat=false;
		}
		if(OnPlat)
		{
			// The test is <=, so with alltime 10 the platform takes 11 steps out before stopping.
			// The return also takes 11 steps, since it runs until the counter is back at 0.
			if(circulationTime<=alltime)
			{
				circulationTime++;
				moveRangex=PaltMoveSpeedx;
				moveRangey=PaltMoveSpeedy;
			}else
			{
				moveRangex=0;
				moveRangey=0;
			}
		}else
		{
			if(circulationTime>0)
			{
				circulationTime--;
				moveRangex=-PaltMoveSpeedx;
				moveRangey=-PaltMoveSpeedy;
			}else
			{
				moveRangex=0;
				moveRangey=0;
			}
		}
		transform.position=new Vector3(transform.position.x+moveRangex,transform.position.y+moveRangey,transform.position.z);
		if(goWithGround){
			RoleRect.instence.transform.position=new Vector3(
				RoleRect.instence.transform.position.x+moveRangex,RoleRect.instence.transform.position.y+moveRangey,RoleRect.instence.transform.position.z);
		}
	}
	
	void OnCollisionEnter2D(Collision2D NowCol)
	{
		if(NowCol.transform.tag=="Role")
		{
			goWithGround=true;
			OnPlat=true;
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
