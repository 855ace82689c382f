/*
 * Plays a 200-frame white fade between stages. StarteChange sets Time.timeScale to 0 and restarts
 * a frame counter. Update then raises WhiteRect's alpha, switches stage at frame 100 and fades
 * back out. The counter advances once per rendered frame, so the zero time scale does not stop it.
 */
using UnityEngine;

public class StageChange : MonoBehaviour 
{
	//程序实例
	public static StageChange instence{get;private set;}
	private bool IsChange;
	private bool IsLoadMisson;
	private bool IsBackZeroPoint;
	private int stageNum;
	private SpriteRenderer WhiteRect;
	private float UseTime;

	public GameObject AllItmDrop;
	void Start () 
	{
		instence = this;
		WhiteRect = GameObject.Find("WhiteRect").GetComponent<SpriteRenderer>();
		AllItmDrop = GameObject.Find("AllItmDrop");
	}
	
	private void Update () 
	{
		if(this.IsChange)
		{
			// Input is locked on the first frame of a transition because StarteChange resets
			// UseTime to 0.
			if(UseTime == 0)
				Controler.OperateLock = true;
			
			UseTime++;
			if(UseTime < 100)
			{
				// Alpha is UseTime / 100; frame 50 gives 0.5.
				WhiteRect.color = new Color(1,1,1,UseTime * 0.01f);
			}
			
			else if(UseTime == 100)
			{
				// The stage switch happens at the moment the screen is fully white.
				RoleProp.instence.SetProp(RoleProp.SaveIdx);
				if(IsLoadMisson)
				{
					Application.LoadLevel("Stage_" + stageNum);
					CameraPos.StageNum = 1;
					Controler.OperateLock = true;
					
					RoleRect.instence.gameObject.transform.position = new Vector3(0,0,0);
					CameraPos.instence.transform.position = new Vector3(0,100,CameraPos.instence.transform.position.z);
					RoleRect.instence.rigidbody2D.velocity = new Vector2(0,0);
					RoleControl.instence.changeAction((int)RoleControl.HeroState.HeroStay);
				}	
				else
				{
					RoleRect.instence.gameObject.transform.position = new Vector3(0,0,0);
					// Maps are indexed from StageNum - 1: with StageNum 1, Map[0] is hidden and
					// Map[1] is shown.
					CameraPos.instence.Map[CameraPos.StageNum -1].SetActive(false);
					CameraPos.StageNum++;
					CameraPos.instence.Map[CameraPos.StageNum -1].SetActive(true);
					CameraPos.instence.transform.position = new Vector3(0,100,CameraPos.instence.transform.position.z);
					Time.timeScale = 1;
					// With StageNum 2 this looks up "Map2/EndCheck".
					CameraPos.EndCheck = GameObject.Find("Map" + CameraPos.StageNum + "/EndCheck").transform;
					RoleRect.instence.rigidbody2D.velocity = new Vector2(0,0);
					RoleControl.instence.changeAction((int)RoleControl.HeroState.HeroStay);
				}
				
				// Destroy takes effect at the end of the frame, so removing the drops while
				// walking the children does not disturb this loop.
				if(AllItmDrop.transform.childCount > 0)
				{
					foreach(Transform chl in AllItmDrop.transform)
					{
						Destroy(chl.gameObject);
					}
				}

			}
			else if(UseTime < 200)
			{
				// Alpha falls from 1 back to 0; at frame 150 it is 0.5, which is also when input
				// unlocks.
				WhiteRect.color = new Color(1,1,1,1 - (UseTime - 100) * 0.01f);
				if(UseTime == 150)
					Controler.OperateLock = false;
			}
			else if(UseTime == 200)
			{
				this.IsChange = false;
			}
		}
	}
	
	public void StarteChange(bool IsLoadMisson,int stageNum)
	{
		IsChange = true;
		this.IsLoadMisson = IsLoadMisson;
		this.stageNum = stageNum;
		UseTime = 0;
		IsBackZeroPoint = true;
		Time.timeScale = 0;
	}
}
