/*
 * Plays the first clip of its bone animation and destroys the object on physics step 101 after
 * Start, whatever the animation is doing.
 */
using UnityEngine;
using SmoothMoves;

public class BossDimianShandian : MonoBehaviour {

	public BoneAnimation EffectAim;
	private int Nowtime;
	public int NowState;
	public enum NpcState
	{
		EffSta1 = 0,
		EffSta2 = 1,
		EffSta3 = 2,
		EffSta4 = 3
	}
	
	// Use this for initialization
	void Start () {
		Nowtime = 0;
		EffectAim = GetComponent<BoneAnimation> ();
		EffectAim.Play (0);
		EffectAim.RegisterColliderTriggerDelegate(ColliderTrigger);
		EffectAim.RegisterUserTriggerDelegate(UserTrigger);
		
	}
	
	void OnTriggerStay(Collider coll)
	{
	}

	void FixedUpdate () {
	    // With Unity's default fixed timestep of 0.02 s, 101 steps is about two seconds.
	    Nowtime++;

		if (Nowtime > 100) {
			Destroy(gameObject);
				
				}

	}
	
	public void UserTrigger(UserTriggerEvent userTriggerEvent){
	}
	
	public void ColliderTrigger(ColliderTriggerEvent colliderTriggerEvent){
	}

	void OnTriggerEnter(Collider coll)
	{
		
	}

	public void changeAction(int action)
	{
		// Switching only happens when the state differs: the old clip is stopped, the new one
		// plays and is rewound to time zero.
		if (NowState != action) {
			EffectAim.Stop(NowState);
			EffectAim.Play(action);
			this.NowState = action;
			EffectAim.GetEnumerator()._animationStates[NowState].time=0;
		}
	}
}
