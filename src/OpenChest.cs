/*
 * Closed-chest state. After AnimatorChest's trigger raises isPlayerHere, the next update sets
 * state 1 and clears the flag, and leaving the state plays the open sound.
 */
using UnityEngine;

public class OpenChest : StateMachineBehaviour {

	public bool isPlayerHere;

    public GameObject go;

    public GameObject soundSystem;

	override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
	    if (isPlayerHere)
	    {
            go.GetComponent<AnimatorChest>()._animator.SetInteger("state", 1);
	        isPlayerHere = false;
	    }
    }

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        soundSystem.GetComponent<SoundSystem>().playOpenChestSound();
    }
}
