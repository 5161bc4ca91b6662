using UnityEngine;
using UnityEngine.UI;


public class SheepAttackScript : StateMachineBehaviour {

	public float reactionDistance;
    public float attackDistance;
    public float distanceToTarget;
    public GameObject _player;
    public float creepCurHP;
    public bool isCanAttack;
    
    public float creepDamage;
    public UnityEngine.NavMeshAgent _nav;
    private float rotationSpeed = 3f;

	void OnStateEnter(Animator _animator)
	{
			_nav.Stop();
	}
		void OnStateUpdate(Animator _animator)
    {
        _animator.GetComponentInParent<AnimatorSheep>().playAttackSound(); 

        if (creepCurHP <= 0)
			{
				_animator.SetInteger("state",5);
			}
			if (distanceToTarget > attackDistance)
			{
				_animator.SetInteger("state",1);
			}
            if(Vector3.Distance(_animator.GetComponentInParent<Transform>().position,_player.gameObject.transform.position) <= attackDistance + 1)
            {
                _player.GetComponent<PlayerStats>().curHealth -= creepDamage / 60;
            }
    }
	void OnStateExit()
    {
			_nav.Resume();
    }
}
