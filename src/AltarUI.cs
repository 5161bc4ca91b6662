/*
 * Each DepositCrystal call moves one crystal from the player to the altarScript under
 * currentAltar's parent, if the player has any, and shows that altar's total in CrystalText.
 */
using UnityEngine;
using UnityEngine.UI;

public class AltarUI : MonoBehaviour {

	public GameObject currentAltar;
	public Text CrystalText;

	public PlayerStats player;

	void Start () {
	
	}
	
	public void DepositCrystal () {

		if (player.crystalValue > 0) {
		currentAltar.transform.parent.GetComponentInChildren<altarScript>().Crystals += 1;
		player.crystalValue -= 1;
		}
		CrystalText.text = currentAltar.transform.parent.GetComponentInChildren<altarScript> ().Crystals.ToString ();
	}

	void Update()
	{

	}
}
