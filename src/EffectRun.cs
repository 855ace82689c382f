/*
 * Drives a projectile effect through four bone-animation states. It starts in EffSta2, and when
 * that clip ends it switches to EffSta3, moving horizontally each step in the direction of its x
 * scale. Once 60 steps have passed since Start, the flying state switches to EffSta4. Contact with
 * a RoleBeAtkRect collider switches it to EffSta1. The object is destroyed when either of those
 * final clips stops playing.
 */
using UnityEngine;
using SmoothMoves;

public class EffectRun : MonoBehaviour {
	
	private EffectRun wnIns;
	public BoneAnimation EffectAim;
	private int Nowtime;
	private int alltime=60;
	private int speed=8;
	public int NowState=(int)NpcState.EffSta2;
	public enum NpcState
	{
		EffSta1 = 0,
		EffSta2 = 1,
		EffSta3 = 2,
		EffSta4 = 3
	}
	
	// Use this for initialization
	void Start () {
		NowState = (int)NpcState.EffSta2;
		Nowtime=0;
		EffectAim = GetComponent<BoneAnimation> ();
		EffectAim.Play (NowState);
		EffectAim.RegisterColliderTriggerDelegate(ColliderTrigger);
		EffectAim.RegisterUserTriggerDelegate(UserTrigger);

		}
	
	void OnTriggerStay(Collider coll)
	{
		Debug.Log (coll.gameObject.layer);
		// The match is by layer name, so renaming that layer in the project settings stops hits
		// from being detected.
		if(UnityEngine.LayerMask.LayerToName(coll.gameObject.layer) == "RoleBeAtkRect") 
		{
			changeAction((int)NpcState.EffSta1);
				}
	}

	void FixedUpdate () {
		Nowtime++;

		if (NowState == (int)NpcState.EffSta3) {
				// localScale.x sets both direction and size of the move: scale −1 with speed 8
				// moves 8 units left per step.
				transform.position = new Vector3 (transform.position.x+transform.localScale.x*speed, transform.position.y, transform.position.z);
		}
		if (!EffectAim.isPlaying) {
				if (NowState == (int)NpcState.EffSta2) {
						changeAction((int)NpcState.EffSta3);
				}else if (NowState == (int)NpcState.EffSta1 || NowState == (int)NpcState.EffSta4) {
					
						Destroy(gameObject);
				}
		}
		if (NowState == (int)NpcState.EffSta3) {
			// Nowtime counts from Start and includes the steps spent in EffSta2, so the flight
			// lasts 60 steps minus that start-up time.
			if(Nowtime>=alltime){
				changeAction ((int)NpcState.EffSta4);
			}
		}
	}
	
	public void UserTrigger(UserTriggerEvent userTriggerEvent){
	}
	
	public void ColliderTrigger(ColliderTriggerEvent colliderTriggerEvent){
	}
	
	public void changeAction(int action)
	{
		// Repeated requests for the current state are ignored. A real change stops the old clip,
		// plays the new one and rewinds it to time zero.
		if (NowState != action) {
			EffectAim.Stop(NowState);
			EffectAim.Play(action);
			this.NowState = action;
			EffectAim.GetEnumerator()._animationStates[NowState].time=0;
		}
	}

	void OnTriggerEnter(Collider coll)
	{
	}
}
