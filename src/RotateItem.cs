/*
 * Spins an item around one of its own axes while its DB_Item is outside the inventory.
 */
using UnityEngine;

public class RotateItem : MonoBehaviour {

	DB_Item _dbItem;

	public enum AxisRotate
	{
		forward,up,right
	}
	
	Vector3 axis;
	public AxisRotate _ar;

	public float speed = 40;
		
	void Start () 
	{
			// The axis is read once in Start, in world space. Later rotation does not move the
			// axis the item spins around.
			switch (_ar)
			{
				case AxisRotate.forward:
				axis = transform.forward;
				break;
				case AxisRotate.up:
				axis = transform.up;
				break;
				case AxisRotate.right:
				axis = transform.right;
				break;
			}
		_dbItem = GetComponent<DB_Item>();
		
	}
	void Update () 
	{
		// Items in any other inventory state stay still.
		if (_dbItem._typeObjectInventory == DB_Item.TypeObjectInventory.outside)
			transform.Rotate(axis,speed * Time.deltaTime, Space.World);
	}
}
