/*
 * Moves the effect left 3 world units every physics step while its first clip plays, and destroys
 * the object on step 501 after Start.
 */
using UnityEngine;
using SmoothMoves;

public class BossXuanfengEffRun : MonoBehaviour {
	private EffectRun wnIns;
	public BoneAnimation EffectAim;
	private int UseTime;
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
		UseTime = 0;
	}
	
	void OnTriggerStay(Collider coll)
	{
	}

	void FixedUpdate () {
		UseTime++;
		// The step is fixed per physics step and not scaled by time. Over 501 steps the effect
		// travels 1503 units left.
		gameObject.transform.position = new Vector3 (gameObject.transform.position.x-3, gameObject.transform.position.y, gameObject.transform.position.z);
		// UseTime is incremented before this test, so removal happens when it reaches 501.
		if (UseTime > 500) {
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
}
