using UnityEngine;

public class TreesVisibility : MonoBehaviour {
	
	public NavMeshObstacle navObstacle;
	public GameObject child;
	public bool isPlayerNear = false;
	
	// Use this for initialization
	void Start () 
	{	
		child = transform.GetChild(0).gameObject;
		navObstacle = child.GetComponent<NavMeshObstacle> ();
		if(!child.GetComponent<Renderer>().isVisible)
			OnBecameInvisible();
	}

	void OnBecameVisible()
	{
		
		navObstacle.enabled = true;

	}
	void OnBecameInvisible()
	{
		
		navObstacle.enabled = false;
		
	}
}
