/*
 * On each update of its animator state, sends the nav agent toward the player and sets the
 * animator integer "state" from distanceToTarget, which this class reads but never assigns.
 */
using UnityEngine;

public class SheepWalkToPlayer : StateMachineBehaviour {

	public float reactionDistance;
	public float attackDistance;

	public float distanceToTarget;

	public UnityEngine.NavMeshAgent _nav;

	public GameObject player;

	override public void OnStateUpdate(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex){
		_nav.SetDestination(player.transform.position);

		if(distanceToTarget > reactionDistance){
			_animator.SetInteger("state", 0);
		}
		// Checked after the reaction test, so 3 wins when both conditions hold.
		if(distanceToTarget <= attackDistance){
			_animator.SetInteger("state", 3);
		}
	}

	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){

	}
}
