using UnityEngine;

public class RespawnBottleChest : StateMachineBehaviour {

	public GameObject go;

	void OnStateEnter(){
		// Entering this state spawns a bottle and restarts the respawn timer, so the chest
		// restocks in a loop.
		go.GetComponent<AnimatorChest>().respawnBottle();
	}
}
