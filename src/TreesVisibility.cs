using UnityEngine;

public class TreesVisibility : MonoBehaviour {
	
	public NavMeshObstacle navObstacle;
	public GameObject child;
	public bool isPlayerNear = false;
	Renderer childRenderer;
	
	// Use this for initialization
	void Start () 
	{	
		child = transform.GetChild(0).gameObject;
		navObstacle = child.GetComponent<NavMeshObstacle> ();
		childRenderer = child.GetComponent<Renderer>();
		// Applies the starting visibility once, before any visibility message arrives.
		if(!child.GetComponent<Renderer>().isVisible)
			OnBecameInvisible();
	}

	// The renderer is on the child, which gets the visibility messages, so it is followed here.
	void Update()
	{
		// The obstacle is on only while the child renderer is visible to some camera.
		if(navObstacle != null)
			navObstacle.enabled = childRenderer.isVisible;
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
