using UnityEngine;

/// <summary>
/// Death state: drops loot once per death, using the animator flag "isDeadCalled", and then moves
/// to state 6.
/// </summary>
public class DeathWarriorScript : StateMachineBehaviour {

	private bool isDroped;
	private GameObject dropPrefab;
	private Collider collider;

	void OnStateEnter(Animator _animator)
	{
		isDroped = _animator.GetBool("isDeadCalled");
		collider = _animator.GetComponentInParent<Collider>();
	}

	void OnStateUpdate(Animator _animator) {
        if (!isDroped)
        {
            // Random.Range is evaluated again on every loop check, and at most one prefab is
            // created for each behaviour instance.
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
