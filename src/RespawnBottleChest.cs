/*
 * Entering this chest state spawns a bottle and starts the respawn timer through
 * AnimatorChest.respawnBottle.
 */
using UnityEngine;

public class RespawnBottleChest : StateMachineBehaviour {

	public GameObject go;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		go.GetComponent<AnimatorChest>().respawnBottle();
	}
}
