/*
 * Attack state of the sheep. It stops the agent on entry and resumes it on exit. Each update it
 * plays the attack sound, goes to state 5 when health is zero or less, and goes to state 1 when
 * the target is beyond attackDistance. It damages the player while the player is within
 * attackDistance + 1.
 */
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

	override public void OnStateEnter(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
			_nav.Stop();
	}
		override public void OnStateUpdate(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _animator.GetComponentInParent<AnimatorSheep>().playAttackSound(); 

        // Death is checked first, and the return skips the damage below.
        if (creepCurHP <= 0)
			{
				_animator.SetInteger("state",5);
				return;
			}
			// The update does not return here, so a player within the extra one unit still takes
			// damage this frame.
			if (distanceToTarget > attackDistance)
			{
				_animator.SetInteger("state",1);
			}
            // GetComponentInParent<Transform> finds the animator object's own Transform first, so
            // the distance is measured from that object.
            if(Vector3.Distance(_animator.GetComponentInParent<Transform>().position,_player.gameObject.transform.position) <= attackDistance + 1)
            {
                // The damage is applied per update, not per second. Example: creepDamage 30 takes
                // 0.5 per frame, about 30 per second at 60 fps.
                _player.GetComponent<PlayerStats>().curHealth -= creepDamage / 60;
            }
    }
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
			_nav.Resume();
    }
}
