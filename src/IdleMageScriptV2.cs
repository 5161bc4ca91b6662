using UnityEngine;

/// <summary>
/// Idle state: a target within reactionDistance sends the mage walking to it (state 1).
/// </summary>
public class IdleMageScriptV2 : StateMachineBehaviour
{
    public Animator _animator;
    public float reactionDistance;
    public GameObject target;

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target != null && Vector3.Distance(target.transform.position, _animator.transform.position) <= reactionDistance)
        {
            _animator.SetInteger("state", 1);
        }
    }
}
