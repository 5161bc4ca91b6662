using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the reference resolution and DPI from the current screen so the canvas scales to 1:1 on
/// this device.
/// </summary>
public class TestScaleUI : MonoBehaviour {
	CanvasScaler cs;
	// Use this for initialization


	void Start () {
		cs= GetComponent<CanvasScaler>();
		cs.referenceResolution=new Vector2(Screen.width,Screen.height);
		// Screen.dpi can be 0 when the device does not report it.
		cs.defaultSpriteDPI=Screen.dpi;
		cs.fallbackScreenDPI=Screen.dpi;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
