using UnityEngine;

public class RebornWarriorScript : StateMachineBehaviour {

	/// <summary>
	/// Respawns through the parent's SpawnSpotScript, then destroys this enemy; state 2 is only set
	/// while the object still exists.
	/// </summary>
	void OnStateEnter(Animator _animator) {
		_animator.GetComponentInParent<SpawnSpotScript>().RespawnWarrior();
		Destroy(_animator.GetComponentInParent<AnimatorWarrior>().gameObject);
	}

	void OnStateUpdate(Animator _animator){
		 _animator.SetInteger("state", 2);
	}
}
