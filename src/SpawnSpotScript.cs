using UnityEngine;

/// <summary>
/// Spawn spot of the creeps: a new creep stands on the spot as its child, where the reborn
/// behaviours find the spot again.
/// </summary>
public class SpawnSpotScript : MonoBehaviour {

	public GameObject warriorPrefab;
	public GameObject magePrefab;
	public GameObject sheepPrefab;

	GameObject Respawn(GameObject prefab) {
		GameObject creep = Instantiate(prefab, transform.position, Quaternion.identity);
		creep.transform.SetParent(transform);
		return creep;
	}

	public void RespawnWarrior() {
		Respawn(warriorPrefab);
	}

	public void RespawnMage() {
		Respawn(magePrefab);
	}

	public void RespawnSheep() {
		Respawn(sheepPrefab);
	}
}
