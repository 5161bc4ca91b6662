/*
 * On Start, caches the agent and a child Animation and sends the agent once toward the target's
 * position at that moment.
 */
using UnityEngine;

public class navScript : MonoBehaviour {

	public GameObject target;
	
	public UnityEngine.NavMeshAgent _nav;
	public Animation _anim;

	// Use this for initialization
	void Start () {
		_nav = GetComponent<UnityEngine.NavMeshAgent>();
		_anim = GetComponentInChildren<Animation>();
		_nav.SetDestination(target.transform.position);
	
	}
}
