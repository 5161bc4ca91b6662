using UnityEngine;

/// <summary>
/// Night as SunController sets it for the scene, so night hunters follow the real day cycle.
/// </summary>
public class DayNightController : MonoBehaviour {

	public bool isNight {
		get { return MySingletonClass.Instance.isNight; }
	}
}
