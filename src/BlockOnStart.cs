/*
 * Deactivates its own GameObject when it first starts.
 */
using UnityEngine;

public class BlockOnStart : MonoBehaviour
{
	void Start()
	{
		gameObject.SetActive(false);
	}
}
