/*
 * Steers toward _target and sets "state" to 0 on the assigned _animator, not the calling one, once
 * less than 2 units remain.
 */
using UnityEngine;
public class MageWalkToPlayerV2 : StateMachineBehaviour
{
    public NavMeshAgent _nav;
    public GameObject _target;

    public Animator _animator;

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _nav.SetDestination(_target.transform.position);

        if (_nav.remainingDistance <2)
        {
            _animator.SetInteger("state", 0);
        }
    }
}
