/*
 * On entering this state, asks the parent SpawnSpotScript to respawn a mage, then destroys this
 * mage's object.
 */
using UnityEngine;
public class RebornMageScript : StateMachineBehaviour
{
    override public void OnStateEnter(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _animator.GetComponentInParent<SpawnSpotScript>().RespawnMage();
        Destroy(_animator.GetComponentInParent<AnimatorMage>().gameObject);
    }

    override public void OnStateExit(Animator _anim, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
