/*
 * Idle-state behaviour. The agent stops on entry, and each update reads the parameters written by
 * AnimatorWarrior to choose attack (3), chase (1) or patrol (2). On exit it resumes the agent and
 * hands the last patrol point drawn to PatrolWarriorScript as its destination.
 */
using UnityEngine;
using RAIN.Navigation;
using RAIN.Navigation.Graph;

public class IdleWarriorScript : StateMachineBehaviour {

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

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        attackDistance = _animator.GetFloat("AttackDistance");
        reactionDistance = _animator.GetFloat("ReactionDistance");
        distanceToTarget = _animator.GetFloat("DistanceToTarget");
        isCanAttack = _animator.GetBool("isCanAttack");

        // The 3 set here is replaced by 1 below whenever the target is also inside
        // reactionDistance, which is the usual case. The chase state then moves on to attack.
        if (distanceToTarget <= attackDistance&& isCanAttack)
        {
            _animator.SetInteger("state", 3);
        }
		if (_animator.GetComponentInParent<AnimatorWarrior>().patrolPoints.Length > 0)
        {
			// A new random patrol point is drawn on every update, so the one handed over on exit
			// is the last point drawn.
			_dest = _animator.GetComponentInParent<AnimatorWarrior>().patrolPoints[Random.Range(0,
				_animator.GetComponentInParent<AnimatorWarrior>().patrolPoints.Length)];
        }
   
        if ((reactionDistance >= distanceToTarget & isCanAttack))
        {
            _animator.SetInteger("state", 1);
           
        }
        else if (Vector3.Distance(_dest, go.transform.position)>2)
        {
            // A point within 2 units of the warrior does not start a patrol. Idle then continues,
            // and a new point is drawn on the next update.
            _animator.SetInteger("state", 2);
            
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _nav.Resume();
        // The patrol state reads _dest in every update, so it must be set before patrol starts,
        // which is why it is handed over here on exit.
        animator.GetBehaviour<PatrolWarriorScript>()._dest = _dest;
    }
}
