/*
 * Patrol state of a mage. On entry it plays the patrol sound and resumes the agent. Each update it
 * switches to attack or chase when attacks are allowed and the target is near. Otherwise it steers
 * toward _dest, the point the idle state handed over, and returns to idle (state 0) on arrival.
 */
using UnityEngine;

public class PatrolMageScript : StateMachineBehaviour
{
    public bool isCanAttack;
    public float reactionDistance;
    public float attackDistance;
    public float distanceToTarget;
    public NavMeshAgent _nav;
    public bool useRandomRemainingDistance;
    public float maxRemainingDistance;
    public Vector3 _dest;
    private Vector3 _tempDest;
    public GameObject _player;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponentInParent<AnimatorMage>().playPatrolSound();
        _nav.Resume();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if ((distanceToTarget <= attackDistance)&&isCanAttack)
        {
            animator.SetInteger("state", 3);
        }
        if ((reactionDistance >= distanceToTarget) && isCanAttack)
        {
            animator.SetInteger("state", 1);
        }
        else
        {
            _nav.SetDestination(_dest);

            if ((useRandomRemainingDistance))
            {
                // The arrival threshold is drawn again each update between 0.5 and
                // maxRemainingDistance, so stopping points vary. With a maximum of 10 and 4 units
                // left, the mage stops on any frame whose draw exceeds 4.
                if (_nav.remainingDistance < Random.Range(0.5f,maxRemainingDistance))
                {
                    animator.SetInteger("state", 0);
                }
            }
            else { if (_nav.remainingDistance < 0.5f)
                {
                    animator.SetInteger("state", 0);
                } }
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        

    }
}
