/*
 * Attack state of a mage. On entry it stops the nav agent and turns on the child's magic effect,
 * and on exit it reverses both. Each update it plays the attack sound and goes to state 5 once the
 * copied HP is at or below zero. Otherwise it returns to chase (state 1) when the target leaves
 * attack range and drains the player's health while close.
 */
using UnityEngine;

public class MageAttackScript : StateMachineBehaviour
{
    public float reactionDistance;
    public float attackDistance;
    public float distanceToTarget;
    public GameObject _player;
    public float creepCurHP;

    public bool isCanAttack;
    public float creepDamage;

    public NavMeshAgent _nav;
    public GameObject go;
    private float rotationSpeed = 3f;

    override public void OnStateEnter(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _nav.Stop();
        go.GetComponentInChildren<turnOnOffMagic>().isAttack = true;
    }

    override public void OnStateUpdate(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log(creepCurHP);
        _animator.GetComponentInParent<AnimatorMage>().playAttackSound();
        // State 5 is entered when HP reaches zero; a dead mage neither chases nor hurts.
        if (creepCurHP <= 0f)
        {
            _animator.SetInteger("state", 5);
            return;
        }

        if (distanceToTarget > attackDistance)
        {
            _animator.SetInteger("state", 1);
        }
        // Damage is scaled by frame time, so creepDamage is health per second: 80 over half a
        // second removes 40. The extra unit means a frame that switches back to chase at distance
        // attackDistance + 0.5 still deals damage.
        if (Vector3.Distance(go.transform.position, _player.gameObject.transform.position) <= attackDistance + 1)
        {
            _player.GetComponent<PlayerStats>().curHealth -= creepDamage * Time.deltaTime;
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        go.GetComponentInChildren<turnOnOffMagic>().isAttack = false;
        _nav.Resume();
    }
}
