/*
 * Death state of a mage. On its first update it may place a drop built from the mage's prefabInit
 * at the mage's position, and every update it sets the animator "state" to 6.
 */
using UnityEngine;
 
public class DeathMageScript : StateMachineBehaviour
{
    public bool isDroped;
    public GameObject dropPrefab;

    override public void OnStateEnter(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       
    }

    override public void OnStateUpdate(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!isDroped)
        {
            for (int i = 0; i < Random.Range(0, 3); i++)
            {
                if (dropPrefab == null)
                {
                    dropPrefab=Instantiate(_animator.GetComponentInParent<AnimatorMage>().prefabInit);
                }
                dropPrefab.transform.position = _animator.GetComponentInParent<AnimatorMage>().gameObject.transform.position;
            }
            // Set after the first update, so the drop step runs once per behaviour instance.
            isDroped = true;
        }
        _animator.SetInteger("state", 6);
    }
}
