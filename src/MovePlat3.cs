/*
 * Makes a platform sink once the role stands on it, and removes the platform once it drops below y
 * 0. Each fixed step first applies the current offset to the platform, and to the role if it is
 * riding. Only after that is the vertical offset set from the speed. The fall therefore starts one
 * step after contact.
 */
using UnityEngine;
using fastJSON;

public class MovePlat3 : MonoBehaviour {
	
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
		if(RoleRect.instence.collider2D.isTrigger){
			goWithGround=false;
			OnPlat=false;
		}
		transform.position=new Vector3(transform.position.x+moveRangex,transform.position.y+moveRangey,transform.position.z);
		if(goWithGround){
			RoleRect.instence.transform.position=new Vector3(
				RoleRect.instence.transform.position.x+moveRangex,RoleRect.instence.transform.position.y+moveRangey,RoleRect.instence.transform.position.z);
		}
		// moveRangey is not reset when OnPlat clears, so the platform keeps falling after the role
		// steps off.
		if(OnPlat)
		{
			moveRangey=-PaltMoveSpeedy;
		}
		// DestroyObject removes the whole game object, which also ends these callbacks.
		if(transform.position.y<0)
		{
			DestroyObject(transform.gameObject);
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
