/*
 * Holds the player's physics state in static fields and re-derives ground, ceiling and wall
 * contact on every physics step by casting short rays from three child points. FixedUpdate then
 * uses those flags and the vertical velocity to update RoleControl's jump counter and action
 * state, and it caps vertical speed at 400. Start must run before the first FixedUpdate: it caches
 * the base gravity scale, sets the layer collision rules and looks up the check transforms that
 * FixedUpdate dereferences. UpDownClipLogic sets FlipNum1 to +1 or -1, which reverses the up and
 * down rays and the meaning of jumpUp.
 */
using UnityEngine;

public class RoleRect : MonoBehaviour {
	public static RoleRect instence
	{
		get;
		private set;
	}
	void Awake()
	{
		// The static instance is simply overwritten, so the last RoleRect to wake wins. The time
		// scale is reset so that a scene loaded while paused starts running.
		instence = this;
		Time.timeScale = 1f;
	}
	//正常的下落速度
	public static int RoleJumpSpeed = 500;
	//角色跑步速度
	public static int RoleRunForce = 800;
	//角色跑步的最大速度
	public static int RoleRunSpeed = 300;
	//滑冰模式下的速度
	public static int RoleSlideSpeed = 800;
	//角色游泳速度
	public static int RoleSwimingSpeed = 200;
	//跳跃上升判定
	public static int jumpUp;
	//角色跳跃判定
	public static bool isJump;
	//落地判定
	public static bool Grounded;
	//天花板判定
	public static bool TopGrounded;
	//碰墙判定
	public static bool HitWall;
	//是否能切换重力时
	public static bool ChangeJump;
	//角色的中心点在地板上的映射点
	public static Transform GroundCheck;
	public static Transform GroundCheckLeft;
	public static Transform GroundCheckRight;
	//地板的材料，1代表滑冰
	public static int FloorType;
	//是否随时间改变
	public static bool goWithGround;
	//是否在水里面游泳
	public static bool InWater;
	//在风扇里面
	public static bool InFengshan;
	//角色是否掉落
	public static bool RoleDorp;
	//左右翻转的状态
	public static bool LeftRightFlip;
	//上下翻转的状态
	public static bool UpDownFlip;
	//是否禁止TEACH
	public static bool TeachStop;
	//角色的重力
	public float RoleGravityScale;
	//角色的翻转位置
	public int FlipNum1;
	//当转换场景的时候是否可以切换场景
	public static bool CanChangeMission;
	public static bool ChangeZeroMission;
	//特效框框
	public Transform GeItmRect;
	//状态线长度
	float linelonger = 1f;
	float linelongerHitWall = 20f;
	// Use this for initialization
	void Start () {
		// This is the unflipped gravity that UpDownClipLogic negates or restores, so it must be
		// read before any flip.
		RoleGravityScale = rigidbody2D.gravityScale;
		FlipNum1 = 1;
		// With i from 0 to 4, objects in each of layers 8 through 12 ignore other objects in the
		// same layer.
		for(int i=0;i<5;i++)
		{
			Physics2D.IgnoreLayerCollision (8+i,8+i);
		}
		CanChangeMission = true;
		ChangeZeroMission = false;
		Physics2D.IgnoreLayerCollision( 8, 9 );
		Physics2D.IgnoreLayerCollision( 8, 10 );
		Physics2D.IgnoreLayerCollision( 8, 11 );
		Physics2D.IgnoreLayerCollision( 8, 12 );
		
		Physics2D.IgnoreLayerCollision( 9, 10 );
		Physics2D.IgnoreLayerCollision( 9, 11 );
		Physics2D.IgnoreLayerCollision( 9, 13 );
		Physics2D.IgnoreLayerCollision( 9, 14 );
		
		Physics2D.IgnoreLayerCollision( 10, 12 );
		Physics2D.IgnoreLayerCollision( 10, 13 );
		Physics2D.IgnoreLayerCollision( 10, 14 );
		
		Physics2D.IgnoreLayerCollision( 11, 12 );
		Physics2D.IgnoreLayerCollision( 11, 13 );
		Physics2D.IgnoreLayerCollision( 11, 14 );
		
		Physics2D.IgnoreLayerCollision( 12, 13 );
		Physics2D.IgnoreLayerCollision( 12, 14 );
		// Find returns null for a missing child, and FixedUpdate would then throw on its position.
		GroundCheck = transform.Find("GroundCheck");
		GroundCheckLeft = transform.Find("GroundCheckLeft");
		GroundCheckRight = transform.Find("GroundCheckRight");
	}
	
	// Update is called once per frame
	void Update () {
	}
	void FixedUpdate()
	{
		GeItmRect.localPosition = new Vector3 (0,0,0);
		//向上和向下的线
		Vector2 toupCheck = new Vector2(0, linelonger*FlipNum1);
		Vector2 checkDir = new Vector2(0, -1*linelonger*FlipNum1);
		Vector2 dirWall = new Vector2(RoleControl.FaceDir * linelonger, 0);
		//设置角色中心点
		Vector2 CenterCheck = new Vector2(GroundCheck.position.x, GroundCheck.position.y);
		Vector2 LeftCheck = new Vector2(GroundCheckLeft.position.x, GroundCheckLeft.position.y);
		Vector2 RightCheck = new Vector2(GroundCheckRight.position.x, GroundCheckRight.position.y);
		// This is read before the rays are recast, so ChangeJump holds the previous step's ground
		// state.
		ChangeJump = Grounded;
		//由上向下打射线
		TopGrounded = Physics2D.Raycast(CenterCheck, toupCheck, linelonger, 1 << LayerMask.NameToLayer("Floor"));
		// The Floor layer is tried from the left point, then from the right point. ThFloor is
		// checked only when neither of those rays hits.
		Grounded = Physics2D.Raycast(LeftCheck, checkDir, linelonger, 1 << LayerMask.NameToLayer("Floor"));
		if (!Grounded)
		{
			Grounded = Physics2D.Raycast(RightCheck, checkDir, linelonger, 1 << LayerMask.NameToLayer("Floor"));
		}
		if (!Grounded)
		{
			Grounded = Physics2D.Raycast(LeftCheck, checkDir, linelonger,  1 << LayerMask.NameToLayer("ThFloor"));
			if (!Grounded)
			{
				Grounded = Physics2D.Raycast(RightCheck, checkDir, linelonger, 1 << LayerMask.NameToLayer("ThFloor"));
			}
			// A ThFloor hit below is discarded when the upward ray from the centre also hits
			// ThFloor, so standing counts only when ThFloor is below and not also above.
			if (Grounded)
			{
				if (Physics2D.Raycast(CenterCheck, toupCheck, linelonger,  1 << LayerMask.NameToLayer("ThFloor")))
				{
					Grounded = false;
				}
			}
		}
		//动态射线判定
		HitWall = Physics2D.Raycast (CenterCheck, dirWall, 12f, 1 << LayerMask.NameToLayer("Floor"));
		if (!HitWall)
		{
			HitWall = Physics2D.Raycast (CenterCheck, dirWall, 12f, 1 << LayerMask.NameToLayer("ThFloor"));
		}
		//踩到地面
		if (Grounded)
		{
			RoleControl.dobleJump = 0;
		}
		// This runs after the ground reset, so when floor and ceiling are both touched, dobleJump
		// ends at 3.
		if (TopGrounded)
		{
			RoleControl.dobleJump = 3;
			if (RoleControl.NowHeroState == (int)RoleControl.HeroState.HeroJump1)
			{
				RoleControl.instence.changeAction((int)RoleControl.HeroState.HeroJump3);
			}
		}
		// Landing from Jump3 returns the hero to Stay, except inside a fan.
		if (Grounded && RoleControl.NowHeroState == (int)RoleControl.HeroState.HeroJump3 && !InFengshan)
		{
			RoleControl.instence.changeAction((int)RoleControl.HeroState.HeroStay);
		}
		Debug.DrawRay(GroundCheckLeft.position, toupCheck, Color.red, linelonger);
		Debug.DrawRay(GroundCheckLeft.position, checkDir, Color.red, linelonger);
		Debug.DrawRay(GroundCheckLeft.position, dirWall, Color.red, linelonger);
		Debug.DrawRay(GroundCheckRight.position, toupCheck, Color.red, linelonger);
		Debug.DrawRay(GroundCheckRight.position, checkDir, Color.red, linelonger);
		Debug.DrawRay(GroundCheckRight.position, dirWall, Color.red, linelonger);
		// Under flipped gravity the sign tests swap, so jumpUp stays 1 when moving away from the
		// floor and -1 when moving toward it. Within ±0.1 it is 0. Fall speed is capped. For
		// example, a normal-gravity y velocity of -550 becomes -400.
		if (UpDownFlip)
		{
			if (rigidbody2D.velocity.y < -0.1)
			{
				jumpUp = 1;
			}
			else if (rigidbody2D.velocity.y > 0.1)
			{
				if (RoleControl.NowHeroState == (int)RoleControl.HeroState.HeroJump1)
				{
					RoleControl.instence.changeAction((int)RoleControl.HeroState.HeroJump3);
				}
				if (rigidbody2D.velocity.y > 400)
				{
					rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 400);
				}
				jumpUp = -1;
			}
			else
			{
				jumpUp = 0;
			}
		}
		else
		{
			if (rigidbody2D.velocity.y > 0.1)
			{
				jumpUp = 1;
			}
			else if (rigidbody2D.velocity.y < -0.1)
			{
				if (RoleControl.NowHeroState == (int)RoleControl.HeroState.HeroJump1)
				{
					RoleControl.instence.changeAction((int)RoleControl.HeroState.HeroJump3);
				}
				if (rigidbody2D.velocity.y < -400)
				{
					rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, -400);
				}
				jumpUp = -1;
			}
			else
			{
				jumpUp = 0;
			}
		}
		
	}
	/// <summary>
	/// Leaving any contact in mid-air turns the collider into a trigger and removes drag. A running
	/// or standing hero is switched to Jump3 with dobleJump set to 3.
	/// </summary>
	void OnCollisionExit2D(Collision2D NowCol)
	{
		if (!Grounded)
		{
			instence.collider2D.isTrigger = true;
			rigidbody2D.drag = 0;
			if (RoleControl.NowHeroState == (int)RoleControl.HeroState.HeroRun || RoleControl.NowHeroState == (int)RoleControl.HeroState.HeroStay)
			{
				RoleControl.instence.changeAction((int)RoleControl.HeroState.HeroJump3);
				RoleControl.dobleJump = 3;
			}
		}
	}
	void OnTriggerExit2D(Collider2D NowCol)
	{
		if (!Grounded)
		{
			instence.collider2D.isTrigger = true;
			rigidbody2D.drag = 0;
		}
	}
	void OnCollisionEnter2D(Collision2D NowCol)
	{
	}
	void OnTriggerEnter2D(Collider2D NowCol)
	{
		// A forced return goes to stage 0 unless Stage_0 is already loaded. Otherwise StageNum is
		// passed on while it is below AllMapNum. Once it is not, play returns to stage 0.
		if (NowCol.gameObject.name == "EndCheck" && CanChangeMission)
		{
			if (ChangeZeroMission)
			{
				if (Application.loadedLevelName != "Stage_0")
				{
					StageChange.instence.StarteChange(true, 0);
				}
			}
			else
			{
				if (CameraPos.StageNum < CameraPos.AllMapNum)
				{
					StageChange.instence.StarteChange(false, CameraPos.StageNum);
				}
				else
				{
					if (Application.loadedLevelName != "Stage_0")
					{
						StageChange.instence.StarteChange(true, 0);
					}
				}
			}
		}
	}
	void OnCollisionStay2D(Collision2D NowCol)
	{
	}
	//角色跑
	public void runMove(int FaceDir)
	{
		// On FloorType 0 the horizontal speed is set directly. On any other floor type force is
		// added and |vx| is clamped, so 950 becomes 800.
		if (!HitWall)
		{
			if (FloorType == 0)//正常情况的跑步
			{
				rigidbody2D.velocity = new Vector2(FaceDir * RoleRunSpeed, rigidbody2D.velocity.y);
			}
			else//滑冰模式下的移动
			{
				rigidbody2D.AddForce(Vector2.right * FaceDir * RoleRunForce);
				if (Mathf.Abs(rigidbody2D.velocity.x) > RoleSlideSpeed)
				{
					rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * RoleSlideSpeed, rigidbody2D.velocity.y);
				}
			}
		}
		// TeachStop is applied last, so it zeroes the horizontal speed even after the wall and
		// floor logic above.
		if (TeachStop)
		{
			rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
		}
	}
	//上下切换重力
	public void UpDownClipLogic(bool isFlip)
	{
		// The sprite is mirrored vertically and gravity is reversed together, using the
		// RoleGravityScale cached in Start.
		UpDownFlip = isFlip;
		if (UpDownFlip)
		{
			FlipNum1 = -1;
			transform.localScale = new Vector3(1,-1,1);
			rigidbody2D.gravityScale = RoleGravityScale * -1;
		}
		else
		{
			FlipNum1 = 1;
			transform.localScale = new Vector3(1,1,1);
			rigidbody2D.gravityScale = RoleGravityScale;
		}
	}
}
