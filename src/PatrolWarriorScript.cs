/*
 * Patrol-state behaviour. On entry it plays the patrol sound and resumes the agent. Each update
 * moves to attack (3) or chase (1) when the target is close and attacking is allowed. Otherwise
 * the warrior keeps walking toward _dest, which IdleWarriorScript sets, and returns to idle (0) on
 * arrival.
 */
using UnityEngine;

using RAIN.Navigation;
using System;
using RAIN.Navigation.NavMesh;

public class PatrolWarriorScript : StateMachineBehaviour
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

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponentInParent<AnimatorWarrior>().playPatrolSound();
        _nav.Resume();
    }
    // Update is called once per frame
    override public void OnStateUpdate(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        attackDistance = _animator.GetFloat("AttackDistance");
        reactionDistance = _animator.GetFloat("ReactionDistance");
        distanceToTarget = _animator.GetFloat("DistanceToTarget");
        isCanAttack = _animator.GetBool("isCanAttack");

        // As in the idle state, the 3 set here is replaced by 1 when the target is also inside
        // reactionDistance.
        if (distanceToTarget <= attackDistance&& isCanAttack)
        {
            _animator.SetInteger("state", 3);
        }

        if (reactionDistance>=distanceToTarget&& isCanAttack)
        {
            _animator.SetInteger("state",1);
           
        }
        else
        {
            // The destination is set on every update, so a new _dest takes effect at once.
            _nav.SetDestination(_dest);
            if (useRandomRemainingDistance)
            {
                // The arrival radius is drawn again each frame, between 0.5 and
                // maxRemainingDistance. For example, with 10, a warrior 4 units from its point
                // stops on the first frame whose draw is above 4.
                if (_nav.remainingDistance < UnityEngine.Random.Range(0.5f, maxRemainingDistance))
                {
                    _animator.SetInteger("state", 0);
                }
            }
            else
            {
                // Without a random radius, arriving means getting within half a unit.
                if (_nav.remainingDistance < 0.5f)
                {
                    _animator.SetInteger("state", 0);
                }
            }
            
           
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    }
}
