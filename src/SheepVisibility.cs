/*
 * Disables a sheep's NavMeshAgent, AnimatorSheep and first child when its renderer leaves view,
 * unless a Player-tagged collider is inside its trigger, and turns them back on when it becomes
 * visible.
 */
using UnityEngine;

public class SheepVisibility : MonoBehaviour {

	public AnimatorSheep animS;
	public GameObject child;
	bool isPlayerNear;
	public UnityEngine.NavMeshAgent _navAgent;

	// Use this for initialization
	void Start () {
		animS = GetComponent<AnimatorSheep>();
		_navAgent = GetComponent<UnityEngine.NavMeshAgent>();
		child = transform.GetChild(0).gameObject;
		// Starts the sheep disabled unless a player trigger has already set isPlayerNear.
		OnBecameInvisible();
	}

	void OnTriggerEnter(Collider _collider){
		if (_collider.tag == "Player") {
			isPlayerNear = true;
		}

	}
	void OnTriggerExit(Collider _collider){
		if (_collider.tag == "Player") {
			isPlayerNear = false;
		}
	}

	void OnBecameVisible(){
		_navAgent.enabled = true;
		animS.enabled = true;
		child.SetActive(true);
		
	}

	void OnBecameInvisible(){
		if (!isPlayerNear) {
			_navAgent.enabled = false;
			animS.enabled = false;
			child.SetActive(false);
		}
	}
}
