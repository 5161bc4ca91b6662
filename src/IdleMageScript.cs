/*
 * Idle state of a mage. The agent stops on entry. Each update draws a random patrol point, then
 * sets "state" to 3 or 1 when attacks are allowed and the target is in range, or to 2 to patrol
 * when the point is more than 2 units away. On exit the agent resumes.
 */
using UnityEngine;
 
public class IdleMageScript : StateMachineBehaviour
{
    public float reactionDistance;
    public float attackDistance;
    public float distanceToTarget;
    public NavMeshAgent _nav;
    public bool isCanAttack;
    public GameObject _player;
    private Vector3 _dest;
    public GameObject go;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _nav.Stop();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Drawn again on every update; the point from the last update before exit is the one
        // handed to patrol.
        _dest = animator.GetComponentInParent<AnimatorMage>().
            patrolPoints[Random.Range(0,animator.GetComponentInParent<AnimatorMage>().
            patrolPoints.Length)];
        if ((distanceToTarget <= attackDistance)&&isCanAttack)
        {
            animator.SetInteger("state", 3);
        }
        if ((reactionDistance >= distanceToTarget)&&isCanAttack)
        {
            animator.SetInteger("state", 1);
        }
        else 
        {
            // A point within 2 units counts as already reached, so the mage stays idle and draws
            // again on the next update.
            if (Vector3.Distance(_dest, go.transform.position) > 2)
            {
                animator.SetInteger("state", 2);
            }
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _nav.Resume();
        // Hands the last drawn point to the patrol state, which steers toward it.
        animator.GetBehaviour<PatrolMageScript>()._dest = _dest;
    }
}
