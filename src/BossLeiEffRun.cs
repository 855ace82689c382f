/*
 * Plays the first clip of its bone animation and destroys the object in the first physics step in
 * which the animation no longer reports playing.
 */
using UnityEngine;
using SmoothMoves;

public class BossLeiEffRun : MonoBehaviour {
	private EffectRun wnIns;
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
		EffectAim = GetComponent<BoneAnimation> ();
		EffectAim.Play (0);
		EffectAim.RegisterColliderTriggerDelegate(ColliderTrigger);
		EffectAim.RegisterUserTriggerDelegate(UserTrigger);
		
	}
	
	void OnTriggerStay(Collider coll)
	{

	}

	void FixedUpdate () {
		// This is checked every physics step, so the object lives only as long as isPlaying stays
		// true.
		if (!EffectAim.isPlaying) {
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
		// An identical state is ignored. Otherwise the old clip stops, the new one plays, and its
		// state time is reset to zero so it starts from the beginning.
		if (NowState != action) {
			EffectAim.Stop(NowState);
			EffectAim.Play(action);
			this.NowState = action;
			EffectAim.GetEnumerator()._animationStates[NowState].time=0;
		}
	}
}
