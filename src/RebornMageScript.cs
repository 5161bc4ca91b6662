using UnityEngine;
/// <summary>
/// Reborn state asks the spawn spot for a new mage, then destroys this one.
/// </summary>
public class RebornMageScript : StateMachineBehaviour
{
    private void OnStateEnter(Animator _animator)
    {
        // Requires a SpawnSpotScript on a parent of the animator, or this call throws.
        _animator.GetComponentInParent<SpawnSpotScript>().RespawnMage();
        Destroy(_animator.GetComponentInParent<AnimatorMage>().gameObject);
    }

    private void OnStateExit(Animator _anim)
    {
    }
}
