/*
 * Plays a three-stage bone animation and pins the player to this effect while it runs. Start sets
 * the shared Controler.instence.BeIntervolution flag. Each time a clip stops playing, FixedUpdate
 * moves EffSta1 to EffSta2 and then to EffSta3. When the third clip ends, it destroys the object
 * and clears the flag, which ends the pinning.
 */
using UnityEngine;
using SmoothMoves;

public class BossChanraoEffRun : MonoBehaviour {
	
	private BossChanraoEffRun wnIns;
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
		Controler.instence.BeIntervolution = true;
	}
	
	void OnTriggerStay(Collider coll)
	{

	}

	void FixedUpdate () {

		if (!EffectAim.isPlaying) {
						if (NowState == (int)NpcState.EffSta1) {
								changeAction((int)NpcState.EffSta2);
						} else if (NowState == (int)NpcState.EffSta2) {
								changeAction((int)NpcState.EffSta3);
						} else if (NowState == (int)NpcState.EffSta3) {
							Destroy(gameObject);
							Controler.instence.BeIntervolution = false;
						}

				}
		// The pinning reads the shared flag rather than a local one, so other code can also turn
		// it on or off while this effect exists.
		if (Controler.instence.BeIntervolution)
		{
			// This overwrites the player's position every physics step, so player movement has no
			// effect while the flag is set.
			RoleRect.instence.gameObject.transform.position = gameObject.transform.position;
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
		// Requesting the state that is already playing does nothing, so the current clip is not
		// restarted.
		if (NowState != action) {
			EffectAim.Stop(NowState);
			EffectAim.Play(action);
			this.NowState = action;
			// Rewinds the new clip's state to time zero, so a clip played before starts again from
			// its beginning.
			EffectAim.GetEnumerator()._animationStates[NowState].time=0;
		}
	}
}
