/*
 * Connects a chest's Animator states to this object. Start hands the OpenChest and
 * RespawnBottleChest behaviours the objects they use, and the trigger tells OpenChest that the
 * player has arrived. respawnBottle spawns prefabBottle, and after delayRespawn seconds it sets
 * the animator state to 2.
 */
using UnityEngine;
using System.Collections;

public class AnimatorChest : MonoBehaviour {

    public Animator _animator;

    public GameObject _soundSystem;

    public GameObject prefabBottle;

    public int delayRespawn;

	// Use this for initialization
	void Start () {
        _animator = GetComponent<Animator>();
	    if (_animator == null)
	    {
	        _animator =GetComponentInChildren<Animator>();
	    }
        // GetBehaviour returns the first behaviour of the given type on the controller, so the
        // controller must contain both an OpenChest and a RespawnBottleChest.
        _animator.GetBehaviour<OpenChest>().soundSystem = _soundSystem;
        _animator.GetBehaviour<OpenChest>().go = gameObject;
		_animator.GetBehaviour<RespawnBottleChest>().go = gameObject;
	}

	public void respawnBottle()
	{
		Instantiate(prefabBottle, transform.position,Quaternion.identity);
		startRespawnTimer();
	}

    public void startRespawnTimer()
    {
        StartCoroutine(respawnTimer());
    }

    IEnumerator respawnTimer()
    {
      // delayRespawn is a whole number of seconds.
      yield return new WaitForSeconds(delayRespawn);
	  _animator.SetInteger("state", 2);
    }


    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            _animator.GetBehaviour<OpenChest>().isPlayerHere = true;
        }
    }


}
