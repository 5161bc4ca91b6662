/*
 * Death state of the sheep. Each update it holds the animator at state 6 and turns off the parent
 * CharacterController. On the first update it places a drop object at the sheep's position,
 * creating it from AnimatorSheep.prefabInit when none is assigned.
 */
using UnityEngine;

public class DeathSheepScript : StateMachineBehaviour {

    public GameObject dropPrefab;
    /// <summary>
    /// This guard limits the drop to one placement per behaviour instance.
    /// </summary>
    public bool isDroped = false;
    override public void OnStateEnter(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    override public void OnStateUpdate(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _animator.SetInteger("state", 6);
        _animator.GetComponentInParent<CharacterController>().enabled = false;
        if (!isDroped)
        {
            if (dropPrefab == null)
            {
                dropPrefab = Instantiate(_animator.GetComponentInParent<AnimatorSheep>().prefabInit);
            }

            dropPrefab.transform.position = _animator.GetComponentInParent<AnimatorSheep>().gameObject.transform.position;
            isDroped = true;
        }
    }
}
