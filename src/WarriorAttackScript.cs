/*
 * Attack-state behaviour. The agent stops on entry and resumes on exit. Each update plays the
 * attack sound if nothing else is playing, and returns to chase (1) once the target is beyond
 * attackDistance. While the player is within attackDistance plus one unit, the player's health is
 * drained.
 */
using UnityEngine;

public class WarriorAttackScript : StateMachineBehaviour
{

    public float reactionDistance;
    public float attackDistance;
    public float distanceToTarget;

    public GameObject _player;
    public bool isCanAttack;
    public float attackPower;

    public NavMeshAgent _nav;

    public GameObject go;

    private float rotationSpeed = 3f;
 
    override public void OnStateEnter(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex) {
_nav.Stop();	}

    override public void OnStateUpdate(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        attackDistance = _animator.GetFloat("AttackDistance");
        reactionDistance = _animator.GetFloat("ReactionDistance");
        distanceToTarget = _animator.GetFloat("DistanceToTarget");
        attackPower = _animator.GetFloat("AttackPower");

			_animator.GetComponentInParent<AnimatorWarrior>().playAttackSound();
        // Reads the distance parameter that AnimatorWarrior wrote during this frame's Update.
        if (distanceToTarget > attackDistance)
        {
            _animator.SetInteger("state", 1);
        }
        // Damage is applied per second as attackPower times deltaTime. For example, with
        // attackPower 60, one second in range removes 60 health. The extra unit of reach adds
        // slack on top of attackDistance.
        if ( Vector3.Distance(go.transform.position, _player.gameObject.transform.position) <= attackDistance+1)
        {
            _player.GetComponent<PlayerStats>().curHealth -= attackPower * Time.deltaTime;
            MySingletonClass.Instance.isDamageTaken = true;
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
       _nav.Resume();
    }

}
