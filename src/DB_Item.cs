using UnityEngine;

/// <summary>
/// Item data on an item prefab: held by the player (inside) or lying in the world (outside).
/// </summary>
public class DB_Item : MonoBehaviour
{
	public enum TypeOfDamage { wood, rock, creep }
	public enum TypeObjectInventory { inside, outside }

	public int id;
	public string nameRes;
	public int count = 1;
	public int durability = 300;
	public float damageScores;
	public TypeOfDamage _typeOfDamage;
	public TypeObjectInventory _typeObjectInventory = TypeObjectInventory.outside;
}
