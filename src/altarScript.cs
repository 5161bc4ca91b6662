/*
 * Holds an altar's crystal count as a plain public field.
 */
using UnityEngine;

public class altarScript : MonoBehaviour {

	public int Crystals;
}
