/*
 * Patrol state of the sheep. On entry it plays the patrol sound, resumes the agent and picks one
 * of AnimatorSheep's patrol points as its destination. Each update it either switches to
 * chase/attack (1 or 3) when aggressive and in range, or walks toward that point and returns to
 * state 0 near it.
 */
using UnityEngine;

public class PatrolSheepScript : StateMachineBehaviour {

    public bool isCanAttack;

    public float reactionDistance;
    public float attackDistance;
    public float distanceToTarget;

    public UnityEngine.NavMeshAgent _nav;
    public bool useRandomRemainingDistance = false;
    public float maxRemainingDistance;

    private Vector3 _dest;
    private Vector3 _tempDest;

    public GameObject _player;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponentInParent<AnimatorSheep>().playPatrolSound();
        _nav.Resume();
        // The destination is fixed for the whole visit, so each entry to this state can choose a
        // different point.
        _dest = animator.GetComponentInParent<AnimatorSheep>().patrolPoints[Random.Range(0, animator.GetComponentInParent<AnimatorSheep>().patrolPoints.Length)];
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // As in idle, state 3 is overwritten by 1 when the target also lies within
        // reactionDistance.
        if (distanceToTarget <= attackDistance & isCanAttack == true)
        {
            animator.SetInteger("state", 3);
        }
        if (reactionDistance >= distanceToTarget & isCanAttack == true)
        {
            animator.SetInteger("state", 1);
        }
        else
        {
            if (_nav != null)
            {
                // The same destination is re-sent every update.
                _nav.SetDestination(_dest);
            }
            if (useRandomRemainingDistance)
            {
                // A new threshold is drawn every frame. Example: with max 10, the first frame
                // whose remaining distance falls below that frame's draw (somewhere from 0.5 to
                // 10) ends the patrol, so the sheep may stop short of the point.
                if (_nav.remainingDistance < Random.Range(0.5f, maxRemainingDistance))
                {
                    animator.SetInteger("state", 0);
                }
            }
            else
            {
                // The fixed variant waits until the agent is within half a unit.
                if (_nav != null && _nav.remainingDistance < 0.5f)
                {
                    animator.SetInteger("state", 0);
                }
            }
        }
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
