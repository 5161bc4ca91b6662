/*
 * Each sendToReadyForUse call makes this slot the Player inventory's active slot, then finishes
 * the tutorial through the inventory's SystemsCore.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlotRefenceDB : MonoBehaviour
{
    public int itemId, count;

    InventoryDB inventory;

    public void sendToReadyForUse()
    {
        inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<InventoryDB>();
        inventory.setActiveSlot(this);
        inventory.SystemsCore.GetComponent<TutorialSystem>().finishTutorial();
    }


}
