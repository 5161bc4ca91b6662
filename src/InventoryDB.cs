using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's items. Entries of the same id stack, except weapons (1 Axe, 15 PickAxe), which keep
/// one entry each with its own durability.
/// </summary>
public class InventoryDB : MonoBehaviour
{
	public GameObject SystemsCore;
	public GameObject inventoryPanel;
	public GameObject slotPrefab;

	public List<ContentOfInventory> items = new List<ContentOfInventory>();
	public ContentOfInventory tempItem = new ContentOfInventory();
	public ContentOfInventory tempWeapon = new ContentOfInventory();

	List<GameObject> slots = new List<GameObject>();

	static bool isWeapon(int id)
	{
		return id == 1 || id == 15;
	}

	public void addItem(ContentOfInventory item)
	{
		ContentOfInventory stack = items.Find(x => x.id == item.id);
		if (stack != null && !isWeapon(item.id))
		{
			stack.count += item.count;
		}
		else
		{
			items.Add(new ContentOfInventory { id = item.id, name = item.name, count = item.count, durability = item.durability });
		}
	}

	public void removeItem(ContentOfInventory item)
	{
		ContentOfInventory stack = items.Find(x => x.id == item.id);
		if (stack == null)
			return;
		stack.count--;
		if (stack.count <= 0)
			items.Remove(stack);
	}

	public void removeWeapon(ContentOfInventory weapon)
	{
		if (!items.Remove(weapon))
			items.Remove(items.Find(x => x.id == weapon.id));
	}

	public void creatingSlots()
	{
		foreach (ContentOfInventory item in items)
		{
			GameObject slot = Instantiate(slotPrefab, inventoryPanel.transform);
			slot.name = "Slot" + item.name;
			slot.GetComponent<SlotRefenceDB>().itemId = item.id;
			slot.GetComponent<SlotRefenceDB>().count = item.count;
			slot.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/" + item.name);
			slots.Add(slot);
		}
	}

	public void removingSlots()
	{
		foreach (GameObject slot in slots)
			Destroy(slot);
		slots.Clear();
	}

	/// <summary>
	/// Makes the slot's entry ready for use and uses it by kind: weapons and the torch are equipped,
	/// a placeable item is taken out and handed to the place-item system.
	/// </summary>
	public void setActiveSlot(SlotRefenceDB slot)
	{
		ContentOfInventory item = items.Find(x => x.id == slot.itemId);
		if (item == null)
			return;
		PlayerEquipSystemBark equip = GetComponent<PlayerEquipSystemBark>();
		if (isWeapon(item.id))
		{
			tempWeapon = item;
			equip.equipWeapon(item.id);
		}
		else if (item.id == 4)
		{
			tempItem = item;
			equip.equipTorch();
		}
		else
		{
			GameObject prefab = Resources.Load("Items/" + item.name) as GameObject;
			if (prefab == null || prefab.GetComponent<TypeHolder>() == null || prefab.GetComponent<DB_Item>() == null)
				return;
			tempItem = item;
			removeItem(item);
			SystemPlaceItemBark placeSystem = SystemsCore.GetComponent<SystemPlaceItemBark>();
			placeSystem.placingItem = Instantiate(prefab, transform.position, transform.rotation);
			placeSystem.turnOnSystemPlaceItem();
		}
		removingSlots();
		creatingSlots();
	}
}
