using UnityEngine;

public class QuitBark : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Application.Quit has no effect inside the Unity editor.
	/// </summary>
	public void quitApp(){
		Application.Quit ();
	}

}
