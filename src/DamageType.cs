/*
 * Holds an enemy's hit points and kind; these start at 100.
 */
using UnityEngine;

public class DamageType : MonoBehaviour {

	public enum TypeOfEnemy { creep, dragon }

	public float creepCurHP = 100;
	public TypeOfEnemy _currType;
}
