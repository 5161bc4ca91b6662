/*
 * Chase state of a mage. Each update it steers the agent to the player's current position. It
 * returns to idle (state 0) when the copied distance exceeds reactionDistance and switches to
 * attack (state 3) within attackDistance.
 */
using UnityEngine;

public class MageWalkToPlayer : StateMachineBehaviour
{
    public float reactionDistance;
    public float attackDistance;
    public float distanceToTarget;
    public NavMeshAgent _nav;
    public GameObject player;

    override public void OnStateUpdate(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _nav.SetDestination(player.transform.position);
        if (distanceToTarget > reactionDistance)
        {
            _animator.SetInteger("state", 0);
        }
        if (distanceToTarget <= attackDistance)
        {
            _animator.SetInteger("state", 3);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
