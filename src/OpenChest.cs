using UnityEngine;

public class OpenChest : StateMachineBehaviour {

	public bool isPlayerHere;

    public GameObject go;

    public GameObject soundSystem;

	void OnStateUpdate (){
	    if (isPlayerHere)
	    {
            // State 1 opens the chest; the flag is cleared so each entry of the player triggers
            // the open only once.
            go.GetComponent<AnimatorChest>()._animator.SetInteger("state", 1);
	        isPlayerHere = false;
	    }
    }

	void OnStateExit()
    {
        soundSystem.GetComponent<SoundSystem>().playOpenChestSound();
    }
}
