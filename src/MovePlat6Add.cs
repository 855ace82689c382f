/*
 * Raises one platform of a MovePlat6 group along a sine curve once the group has started. The
 * first time the role lands on top of a platform in the group, the parent's StartMove becomes 1. A
 * downward ray from the role's ground check decides whether the role is on top. The parent then
 * gives each child a negative delay and sets StartMove to 2. Each child counts its delay up and,
 * from zero on, sets its local y from it. The role rides by the per-step change in local position.
 */
using UnityEngine;
using fastJSON;

public class MovePlat6Add : MonoBehaviour {
	
	private MovePlat6 plat6;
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
	private int NameNum;
	public int PaltStayTime;
	Vector2 dirDown = new Vector2(0f, -1f);
	
	void Start () {
		OnPlat=false;
		circulationTime=0;
		plat6=transform.parent.GetComponent<MovePlat6>();
		// The name must be UpRect_ followed by an integer, or int.Parse throws. The parent reads
		// the same format.
		NameNum=int.Parse(transform.name.Substring(7));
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
		float lastPosX=transform.localPosition.x;
		float lastPosY=transform.localPosition.y;
		if(plat6.StartMove==2)
		{
			PaltStayTime++;
			if(PaltStayTime>=0)
			{
				// y = 200·sin(t + 270°) + 200, which equals 200 − 200·cos t for t in degrees. It
				// starts at 0, peaks at 400 when t is 180, and is back at 0 when t is 360. The
				// cycle then repeats, since t keeps counting.
				transform.localPosition=new Vector3(transform.localPosition.x,200*Mathf.Sin(PaltStayTime*Mathf.PI/180+Mathf.PI*3/2)+200,transform.localPosition.z);
			}
		}
		moveRangex=transform.localPosition.x-lastPosX;
		moveRangey=transform.localPosition.y-lastPosY;
		if(goWithGround){
			RoleRect.instence.transform.position=new Vector3(
				RoleRect.instence.transform.position.x+moveRangex,RoleRect.instence.transform.position.y+moveRangey,RoleRect.instence.transform.position.z);
		}
	}
	
	void OnCollisionEnter2D(Collision2D NowCol)
	{
		if(NowCol.transform.tag=="Role")
		{
			RaycastHit2D NowHit;
			Vector2 tempCheckPos;
			tempCheckPos=new Vector2(RoleRect.GroundCheck.position.x,RoleRect.GroundCheck.position.y);
			// The role counts as standing here only if this ray hits this platform's collider on
			// the Floor layer within 1 unit. Side and underside contacts do not count.
			NowHit=Physics2D.Raycast(tempCheckPos, dirDown, 1.0f, 1 << LayerMask.NameToLayer("Floor"));
			if(NowHit.transform==transform)
			{
				goWithGround=true;
				OnPlat=true;
				// Only an idle group (StartMove 0) is started, so later landings do not restart
				// the wave.
				if(plat6.StartMove==0)
				{
					plat6.StartMove=1;
					plat6.StartNum=0;
				}
			}
		}
	}

	void OnCollisionStay2D(Collision2D NowCol)
	{
		if(NowCol.transform.tag=="Role")
		{
			RaycastHit2D NowHit;
			Vector2 tempCheckPos;
			tempCheckPos=new Vector2(RoleRect.GroundCheck.position.x,RoleRect.GroundCheck.position.y);
			NowHit=Physics2D.Raycast(tempCheckPos, dirDown, 1.0f, 1 << LayerMask.NameToLayer("Floor"));
			if(NowHit.transform==transform)
			{
				goWithGround=true;
				OnPlat=true;
				if(plat6.StartMove==0)
				{
					plat6.StartMove=1;
					plat6.StartNum=0;
				}
			}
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
