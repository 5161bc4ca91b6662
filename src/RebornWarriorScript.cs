/*
 * Rebirth state. On entry it asks the SpawnSpotScript above the animator for a new warrior and
 * destroys this warrior's object. Each update sets state 2.
 */
using UnityEngine;

public class RebornWarriorScript : StateMachineBehaviour {

	override public void OnStateEnter(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex) {
		_animator.GetComponentInParent<SpawnSpotScript>().RespawnWarrior();
		Destroy(_animator.GetComponentInParent<AnimatorWarrior>().gameObject);
	}

	override public void OnStateUpdate(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex){
		 _animator.SetInteger("state", 2);
	}
}
