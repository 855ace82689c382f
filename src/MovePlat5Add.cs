/*
 * Moves a platform around an ellipse in local space, one degree per fixed step, and pauses
 * LockTimeNum steps at each quarter angle (0, 90, 180, 270). The starting angle and quarter index
 * come from the object's name, so platforms named A to D start a quarter apart. specialNum picks
 * which quarters use the larger radii. The change in local position each step is added to the role
 * while it rides.
 */
using UnityEngine;
using fastJSON;

public class MovePlat5Add : MonoBehaviour  {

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
	public int NowSta;
	public int Time;
	public int NowLockTimeNum;
	public bool TimeLock;
	public int LockTimeNum=40;
	public int UseSpeedx1=240;
	public int UseSpeedy1=120;
	public int UseSpeedx2=480;
	public int UseSpeedy2=300;
	public int specialNum=4;

	void Start () {
		circulationTime=0;
		// For any other name, Time and NowSta keep their serialized values.
		if(gameObject.name=="A")
		{
			Time=0;
			NowSta=0;
		}else if(gameObject.name=="B")
		{
			Time=90;
			NowSta=1;
		}else if(gameObject.name=="C")
		{
			Time=180;
			NowSta=2;
		}else if(gameObject.name=="D")
		{
			Time=270;
			NowSta=3;
		}
	}
	
	
	void Update () {
		
	}
	
	void FixedUpdate () {
		circulationTime++;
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
		// The previous local position is saved so the role is moved by the actual change,
		// whichever branch below sets the position.
		float lastPosX=transform.localPosition.x;
		float lastPosY=transform.localPosition.y;
		if(RoleRect.instence.collider2D.isTrigger){
			goWithGround=false;
		}
		// While paused the angle holds still. TimeLock is cleared on the first paused step. If
		// LockTimeNum is 0 there is no paused step, so TimeLock stays set, and later quarters
		// neither pause nor update NowSta.
		if(NowLockTimeNum>0)
		{
			if(TimeLock)
			{
				TimeLock=false;
			}
			NowLockTimeNum--;
		}else
		{
			// Time wraps from 359 to 0, so angles cycle through 0 to 359.
			Time++;
			if(Time==360)
			{
				Time=0;
			}
			if(Time==0&&!TimeLock)
			{
				NowLockTimeNum=LockTimeNum;
				TimeLock=true;
				NowSta=0;
			}
			else if(Time==90&&!TimeLock)
			{
				NowLockTimeNum=LockTimeNum;
				TimeLock=true;
				NowSta=1;
			}
			else if(Time==180&&!TimeLock)
			{
				NowLockTimeNum=LockTimeNum;
				TimeLock=true;
				NowSta=2;
			}
			else if(Time==270&&!TimeLock)
			{
				NowLockTimeNum=LockTimeNum;
				TimeLock=true;
				NowSta=3;
			}
			// The position is x = rx·sin(t), y = ry·cos(t), with t in degrees. Time 0 is the top,
			// at (0, ry), and Time 90 is the right side. For example, with specialNum 0, Time 90
			// gives (240, 0) and Time 0 gives (0, 120).
			if(specialNum==0)
			{
				transform.localPosition=new Vector3(UseSpeedx1*Mathf.Sin(Time*Mathf.PI/180),UseSpeedy1*Mathf.Cos(Time*Mathf.PI/180),transform.localPosition.z);
			}

			else if(specialNum==1)
			{
				// In every variant a larger radius takes over, and hands back, at quarters where
				// its own axis term is zero: sin at 0 and 180, cos at 90 and 270. The path
				// therefore has no jump. Here y uses 300 from Time 270 through 0 to 90, and at
				// both ends cos is 0.
				if(NowSta==0||NowSta==3)
				{
					transform.localPosition=new Vector3(UseSpeedx1*Mathf.Sin(Time*Mathf.PI/180),UseSpeedy2*Mathf.Cos(Time*Mathf.PI/180),transform.localPosition.z);
				}else
				{
					transform.localPosition=new Vector3(UseSpeedx1*Mathf.Sin(Time*Mathf.PI/180),UseSpeedy1*Mathf.Cos(Time*Mathf.PI/180),transform.localPosition.z);
				}
			}else if(specialNum==2)
			{
				if(NowSta==0||NowSta==1)
				{
					transform.localPosition=new Vector3(UseSpeedx2*Mathf.Sin(Time*Mathf.PI/180),UseSpeedy1*Mathf.Cos(Time*Mathf.PI/180),transform.localPosition.z);
				}else
				{
					transform.localPosition=new Vector3(UseSpeedx1*Mathf.Sin(Time*Mathf.PI/180),UseSpeedy1*Mathf.Cos(Time*Mathf.PI/180),transform.localPosition.z);
				}
			}else if(specialNum==3)
			{
				if(NowSta==1||NowSta==2)
				{
					transform.localPosition=new Vector3(UseSpeedx1*Mathf.Sin(Time*Mathf.PI/180),UseSpeedy2*Mathf.Cos(Time*Mathf.PI/180),transform.localPosition.z);
				}else
				{
					transform.localPosition=new Vector3(UseSpeedx1*Mathf.Sin(Time*Mathf.PI/180),UseSpeedy1*Mathf.Cos(Time*Mathf.PI/180),transform.localPosition.z);
				}	
			}else if(specialNum==4)
			{
				if(NowSta==2||NowSta==3)
				{
					transform.localPosition=new Vector3(UseSpeedx2*Mathf.Sin(Time*Mathf.PI/180),UseSpeedy1*Mathf.Cos(Time*Mathf.PI/180),transform.localPosition.z);
				}else
				{
					transform.localPosition=new Vector3(UseSpeedx1*Mathf.Sin(Time*Mathf.PI/180),UseSpeedy1*Mathf.Cos(Time*Mathf.PI/180),transform.localPosition.z);
				}	
			}
		}
		// While paused the position does not change, so both deltas are 0 and a riding role stays
		// put.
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
