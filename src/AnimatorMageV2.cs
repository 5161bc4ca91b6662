using UnityEngine;

public class AnimatorMageV2 : MonoBehaviour {

	public UnityEngine.NavMeshAgent _nav;
	public Animator _animator;
	public float reactionDistance;
	public string enemyTag;
	private GameObject _target;

	void OnAwake ()
	{
		
	}

	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{

		// Looked up every frame, so the target follows whichever object carries enemyTag now, or
		// null when none does. Settings are pushed each frame too.
		_target = GameObject.FindGameObjectWithTag(enemyTag);

		// Give references to the idle script
		_animator.GetBehaviour<IdleMageScriptV2>()._animator = _animator;
		_animator.GetBehaviour<IdleMageScriptV2>().reactionDistance = reactionDistance;
		_animator.GetBehaviour<IdleMageScriptV2>().target = _target;

		// Give references to the walk script
		_animator.GetBehaviour<MageWalkToPlayerV2>()._animator = _animator;
		_animator.GetBehaviour<MageWalkToPlayerV2>()._nav = _nav;
		_animator.GetBehaviour<MageWalkToPlayerV2>()._target = _target;

	}
}
