/*
 * Shows the first child only while a Player-tagged collider is inside this object's trigger. The
 * child is hidden at start, when the SphereCollider that detects the player is switched on.
 */
using UnityEngine;

public class CrystalVisibility : MonoBehaviour {

	private GameObject child;
	void Awake()
	{
		child = transform.GetChild(0).gameObject;
	}
	void Start ()
	{
		
		child.SetActive(false);
		GetComponent<SphereCollider>().enabled = true;
		
	}
	void OnTriggerEnter(Collider _collider)
	{
		if(_collider.tag == "Player")
		{
        	child.SetActive(true);
        }
	}
    void OnTriggerExit(Collider _collider)
    {
    	if(_collider.tag == "Player")
        child.SetActive(false);
    }

}
