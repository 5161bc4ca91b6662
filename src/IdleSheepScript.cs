using UnityEngine;

public class IdleSheepScript : StateMachineBehaviour {


    public float reactionDistance;
    public float attackDistance;
    public float distanceToTarget;
    public UnityEngine.NavMeshAgent _nav;
    public bool isCanAttack;
    public GameObject _player;

    void OnStateEnter()
    {

        if (_nav != null)
        {
            _nav.Stop();
        }
    }
    void OnStateUpdate(Animator animator)
    {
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
            animator.SetInteger("state", 2);
        }

    }
    void OnStateExit()
    {
        if (_nav != null)
        {
            _nav.Resume();
        }
    }
}
