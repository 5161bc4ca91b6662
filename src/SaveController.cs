/*
 * Autosaves the player and scene objects every saveRate seconds and shows saveUI after each save.
 */
using UnityEngine;

public class SaveController : MonoBehaviour {

	public GameObject saveUI;
	public bool SaveNOW =false;
	public float timer = 60;
	public float saveRate = 60;

	void Update () 
	{

		
		// With timer 60 and saveRate 60, the first autosave comes once Time.time passes 120 s,
		// then one comes every 60 s.
		if (timer + saveRate< Time.time)
		{
			timer = Time.time;
			SaveAll ();
		}
	
	}
	public void SaveAll()
	{
		GetComponent<SavePlayerPosition>().savePlayerPosition();
		GetComponent<SaveAndLoad>().Savefunc ();
		if(saveUI!=null)
			saveUI.SetActive(true);
		else
			Debug.LogError("SaveUI НЕ НАЙДЕН");
	}
}
