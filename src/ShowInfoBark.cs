using UnityEngine;

public class ShowInfoBark : MonoBehaviour
{
	// Use this for initialization
	void Start () {
        // Logs the current Time.timeScale once, when this object starts.
        Debug.Log(Time.timeScale);
    }
	
}
