/*
 * Chase state. Each update sends the agent to the player's position. It returns to idle (0) when
 * the target is beyond reactionDistance and goes to attack (3) when the target is within
 * attackDistance.
 */
using UnityEngine;

public class WarriorWalkToPlayer : StateMachineBehaviour
{
    public float reactionDistance;
    public float attackDistance;
    public float distanceToTarget;

    public NavMeshAgent _nav;

    public GameObject player;


    override public void OnStateUpdate(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        attackDistance = _animator.GetFloat("AttackDistance");
        reactionDistance = _animator.GetFloat("ReactionDistance");
        distanceToTarget = _animator.GetFloat("DistanceToTarget");
       
        // The destination is refreshed on every update, so the agent follows a moving player.
        _nav.SetDestination(player.transform.position);


        if (distanceToTarget > reactionDistance )
        {
            _animator.SetInteger("state", 0);
        }
        // Attack is checked second, so it wins when both tests hold. For example, with reaction 5,
        // attack 8 and distance 6, state 3 is set. Unlike idle and patrol, this state does not
        // check isCanAttack.
        if (distanceToTarget <= attackDistance)
        {
            _animator.SetInteger("state", 3);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
       
    }


}
