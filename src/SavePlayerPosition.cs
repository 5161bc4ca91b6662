/*
 * Stores and restores the player's position and facing in PlayerPrefs. Saving also asks the
 * equipment and stats components to save their own data. Restoring moves the ground and sky to
 * match.
 */
using UnityEngine;

public class SavePlayerPosition : MonoBehaviour {
	public GameObject CurrentPlayer;
    // Use this for initialization
	void Start () 
	{

		if(CurrentPlayer == null)
			CurrentPlayer = GameObject.FindGameObjectWithTag("Player");
		
	}
	
	public void GameOver()
	{
		// DeleteAll removes every PlayerPrefs key, including the MusicState and SoundState that
		// SettingCoreBark reads.
		PlayerPrefs.DeleteAll();
	}
	
	public void savePlayerPosition()
	{

        CurrentPlayer.GetComponent<PlayerEquipSystemBark>().saveEquipedObjects();
        CurrentPlayer.GetComponent<PlayerStats>().saveGoldAndCrystalValue();
        
		PlayerPrefs.SetFloat("PosX" ,CurrentPlayer.transform.position.x);
		PlayerPrefs.SetFloat("PosY" ,CurrentPlayer.transform.position.y);
		PlayerPrefs.SetFloat("PosZ" ,CurrentPlayer.transform.position.z);
		// Only pitch and yaw are stored. The restore code sets roll to 0.
		PlayerPrefs.SetFloat("AngX" ,CurrentPlayer.transform.eulerAngles.x);
		PlayerPrefs.SetFloat("AngY" ,CurrentPlayer.transform.eulerAngles.y);
		Debug.Log ("savePosition");
	}
	
	public void setPlayerPossition()
	{
		// PosX serves as the marker that a position has been saved.
		if (PlayerPrefs.HasKey("PosX"))
		{

			CurrentPlayer.transform.position = new Vector3(
				PlayerPrefs.GetFloat("PosX"),
				PlayerPrefs.GetFloat("PosY"),
				PlayerPrefs.GetFloat("PosZ")
				);
			CurrentPlayer.transform.eulerAngles = new Vector3(
				PlayerPrefs.GetFloat("AngX"),
				PlayerPrefs.GetFloat("AngY"),
				0 );
			
			// Ground and sky go to the player position flattened to y = 0. Example: (10, 5, 3)
			// becomes (10, 0, 3).
			GetComponent<GroundGeneration>().SetGroundPosition(CurrentPlayer.transform.position - Vector3.up *CurrentPlayer.transform.position.y);
			GetComponent<SunController>().SetSkyPosition(CurrentPlayer.transform.position - Vector3.up * CurrentPlayer.transform.position.y);
		}
		else
		{
			Debug.Log("HasKey == false ");
		}
		

		
	}
}
