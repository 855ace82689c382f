/*
 * Sets the animator bool atk when A is pressed and clears it once the current state of layer 0 is
 * Base Layer.Attack.
 */
using UnityEngine;

public class TestAnim : MonoBehaviour {

	Animator _anim;
	AnimatorStateInfo _currState;
	private static int _atkHash = 0;

	void Start () {
		_anim = GetComponent<Animator>();
		_atkHash = Animator.StringToHash("Base Layer.Attack");
	}
	
	void Update () {
		_currState = _anim.GetCurrentAnimatorStateInfo(0);
		if(Input.GetKeyDown(KeyCode.A)) {
			_anim.SetBool("atk",true);
		}
		if(_currState.nameHash == _atkHash) {
			_anim.SetBool("atk",false);
		}
	}
}
