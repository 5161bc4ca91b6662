/*
 * Holds only a chicken's current hit points, a public field set elsewhere.
 */
using UnityEngine;

public class AnimatorChicken : MonoBehaviour {

	public float creepCurHP;
}
