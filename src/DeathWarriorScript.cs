/*
 * Death-state behaviour. On its first update it places drop objects at the warrior's position and
 * records this in the isDeadCalled parameter, so a later entry into the state drops nothing. It
 * sets state 6 on every update.
 */
using UnityEngine;

public class DeathWarriorScript : StateMachineBehaviour {

	private bool isDroped;
	private GameObject dropPrefab;
	private Collider collider;

	override public void OnStateEnter(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Reading the parameter on entry carries the dropped flag across re-entries; the private
		// field alone would be reset by each OnStateEnter.
		isDroped = _animator.GetBool("isDeadCalled");
		collider = _animator.GetComponentInParent<Collider>();
	}

	override public void OnStateUpdate(Animator _animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (!isDroped)
        {
            // Random.Range(0, 3) on ints gives 0, 1 or 2, and it is drawn again at each loop test.
            // Only one drop object is created per behaviour instance, and later passes just move
            // it.
            for (int i = 0; i < Random.Range(0, 3); i++)
            {
		        if (dropPrefab == null)
		        {
			        dropPrefab = Instantiate(_animator.GetComponentInParent<AnimatorWarrior>().prefabInit);
		        }
		        else
		        {
			        Debug.Log("Warior Добивать префаб дропа");
		        }

                dropPrefab.transform.position = _animator.GetComponentInParent<AnimatorWarrior>().gameObject.transform.position;
            }
			 isDroped = true;
            _animator.SetBool("isDeadCalled", true);
        }
        _animator.SetInteger("state", 6);
    }
}
