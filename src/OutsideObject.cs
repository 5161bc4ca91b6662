using UnityEngine;

/// <summary>
/// Empty behaviour, kept as a component on objects.
/// </summary>
public class OutsideObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
