/*
 * Counts days and shows the count in a Text, if one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayCounterScript : MonoBehaviour {

	public int days;
	public Text dayText;

	public void nextDay () {
		days++;
		if (dayText != null)
			dayText.text = days.ToString();
	}
}
