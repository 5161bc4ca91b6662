/*
 * On entering this state, it asks the parent SpawnSpotScript to respawn a sheep, then destroys
 * this sheep's object.
 */
using UnityEngine;

public class RebornSheepScript : StateMachineBehaviour {

	
	override public void OnStateEnter(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        _animator.GetComponentInParent<SpawnSpotScript>().RespawnSheep();
        Destroy(_animator.GetComponentInParent<AnimatorSheep>().gameObject);
    }
    override public void OnStateExit(Animator _anim, AnimatorStateInfo stateInfo, int layerIndex)
	{
    }
}
