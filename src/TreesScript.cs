using UnityEngine;

/// <summary>
/// A tree that falls after enough chopping damage and drops its logs once.
/// </summary>
public class TreesScript : MonoBehaviour {
	public bool isDroped = false;
	public float curHP = 50f;
	public GameObject dropPrefab;

	public void Chopped (float damage) {
		curHP -= damage;
		if (curHP > 0f || isDroped)
			return;
		isDroped = true;
		if (dropPrefab == null) {
			GameObject.CreatePrimitive(PrimitiveType.Cube).transform.position = transform.position + Vector3.up;
		} else {
			int drops = Random.Range(1, 3);
			for (int i = 0; i < drops; i++)
				Instantiate(dropPrefab, transform.position + Random.insideUnitSphere * 0.5f, Quaternion.identity);
		}
		Destroy(gameObject);
	}
}
