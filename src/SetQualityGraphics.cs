using UnityEngine;

public class SetQualityGraphics : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void setQualityGraph(int level)
	{
		// Only levels 0, 2 and 5 change the far distance. Any other level keeps the current one.
		switch(level)
		{
		case 0:
			Camera.main.far = 50;
			break;
		case 2:
			Camera.main.far = 70;
			break;
		case 5:
			Camera.main.far = 80;
			break;
		}

		QualitySettings.SetQualityLevel(level);
	}
}
