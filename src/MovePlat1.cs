/*
 * Moves a platform back and forth in FixedUpdate. A frame counter runs up to alltime, then flips
 * the direction flag and restarts. In the first alltime minus staytime frames of each half the
 * platform shifts by its per-frame speed, and for the remaining frames it rests. While the role
 * touches the platform, the collision callbacks set goWithGround and RunType0 moves the role by
 * the same step, so it rides along.
 */
using UnityEngine;
using fastJSON;

public class MovePlat1 : MonoBehaviour {

	public int circulationTime;
	public int PaltType;
	public int PaltMoveSpeedx;
	public int PaltMoveSpeedy;
	private float moveRangex;
	private float moveRangey;
	private float RolemoveRangex;
	private float RolemoveRangey;
	private bool goWithGround=false;
	public int alltime=100;
	public int staytime=10;
	private bool timedir=true;
	
	void Start () {
		circulationTime=0;
	}
	

	void Update () {

	}

	void FixedUpdate () {
		circulationTime++;
		// With alltime 100 the counter is reset on reaching 100, so each direction lasts 100 fixed
		// steps.
		if(circulationTime==alltime)
		{
			timedir=!timedir;
			circulationTime=0;
		}

		PlatRun();
	}

	private void PlatRun(){
		switch(PaltType){
		case 0:RunType0();break;
		}
	}

	private void RunType0(){
		// A role whose collider is a trigger is not carried, even if a contact callback set the
		// flag earlier.
		if(RoleRect.instence.collider2D.isTrigger){
			goWithGround=false;
		}
		// With alltime 100 and staytime 10, counts 0 to 89 move the platform and 90 to 99 rest.
		if(circulationTime<alltime-staytime&&timedir)
		{
			moveRangex=PaltMoveSpeedx;
			moveRangey=PaltMoveSpeedy;
		}else if(circulationTime<alltime-staytime&&!timedir)
		{
			moveRangex=-1*PaltMoveSpeedx;
			moveRangey=-1*PaltMoveSpeedy;
		}else{
			moveRangex=0;
			moveRangey=0;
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
		}
	}
	void OnCollisionStay2D(Collision2D NowCol)
	{
		if(NowCol.transform.tag=="Role")
		{
			goWithGround=true;
		}
	}
	void OnCollisionExit2D(Collision2D NowCol)
	{
		if(NowCol.transform.tag=="Role")
		{
			goWithGround=false;
		}
	}
	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.transform.tag=="Role")
		{
			goWithGround=false;
		}
	}
}
