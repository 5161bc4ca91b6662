/*
 * Idle state of the sheep. It halts the NavMeshAgent on entry and resumes it on exit. Each update
 * it picks the next state from the distance and isCanAttack that AnimatorSheep supplies.
 */
using UnityEngine;

public class IdleSheepScript : StateMachineBehaviour {


    public float reactionDistance;
    public float attackDistance;
    public float distanceToTarget;
    public UnityEngine.NavMeshAgent _nav;
    public bool isCanAttack;
    public GameObject _player;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (_nav != null)
        {
            _nav.Stop();
        }
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Both tests run. When attackDistance ≤ reactionDistance, a target in attack range also
        // passes the second test, so state 3 is overwritten by 1 in the same update.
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
            // A sheep that is not aggressive, or whose target is out of range, always leaves idle
            // for state 2.
            animator.SetInteger("state", 2);
        }

    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_nav != null)
        {
            _nav.Resume();
        }
    }
}
