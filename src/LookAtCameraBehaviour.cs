using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour 
{
	public LookAtCameraBehaviour ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		if (Camera.main == null)
			return;
		
		// Uses the object's own height, so it turns only about the vertical axis.
		transform.LookAt (new Vector3 (Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
	}
}
