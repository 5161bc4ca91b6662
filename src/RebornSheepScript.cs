using UnityEngine;

public class RebornSheepScript : StateMachineBehaviour {

	
	void OnStateEnter(Animator _animator)
	{
        _animator.GetComponentInParent<SpawnSpotScript>().RespawnSheep();
        Destroy(_animator.GetComponentInParent<AnimatorSheep>().gameObject);
    }
    void OnStateExit(Animator _anim)
	{
    }
}
