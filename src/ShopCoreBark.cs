/*
 * Runs an in-game shop. Start hides the shop panel and the warning dialog and caches the
 * Player-tagged object. showHideShopPanel flips the panel. tryBuy maps an item id to a name, price
 * and count, takes the price from that player's PlayerStats gold and adds the goods to its
 * InventoryDB. Buying needs Start to have run first, since it uses the cached player.
 */
using UnityEngine;

public class ShopCoreBark : MonoBehaviour
{
    private int tempPrice;
    private int tempCount;
    private string tempName;
    private GameObject referencePlayer;

    public GameObject shopPanel;
    public GameObject warningDialogBox;
    private bool isShopOpen;

	// Use this for initialization
	void Start ()
    {
        warningDialogBox.SetActive(false);
        isShopOpen = false;
        shopPanel.SetActive(isShopOpen);
        referencePlayer = GameObject.FindGameObjectWithTag("Player");

	}


	
	// Update is called once per frame
	void Update ()
    {

	}

    public void showHideShopPanel()
    {
        // isShopOpen also locks the first-person controller while the panel is open, so it must
        // match the panel. Start sets both to false.
        isShopOpen = !isShopOpen;
        shopPanel.SetActive(isShopOpen);
        referencePlayer.GetComponent<UnitySampleAssets.Characters.FirstPerson.ModifyFirstPersonController>().isLock = isShopOpen;

    }

    /// <summary>
    /// Price, count and name live in fields that persist between calls. Cases that set only the
    /// name keep the price and count from the previous call, or 0 before any call, and an id with
    /// no case changes none of them.
    /// </summary>
    public void tryBuy(int tempId)
    {
        switch (tempId)
        {
           case 1:
                tempName = "Axe";
                break;
            case 2:
                tempCount = 1;
                tempPrice = 3;
                tempName = "HPBottle";
                break;
            case 3:
                tempCount = 2;
                tempPrice = 1;
                tempName = "Meat";
                break;
            case 4:
                tempName = "Torch";
                break;
            case 5:
                tempName = "Coin";
                break;
            case 6:
                tempCount = 1;
                tempPrice = 1;
                tempName = "Stick";
                break;
            case 7:
                tempPrice = 1;
                tempCount = 1;
                tempName = "Log";
                break;
            case 8:
                tempName = "Board";
                break;
            case 9:
                tempName = "WorkTable";
                break;
            case 10:
                tempName = "BonFire";
                break;
            case 11:
                tempCount = 1;
                tempPrice = 1;
                tempName = "Stone";
                break;
            case 12:
                tempName = "StoneBlock";
                break;
            case 13:
                tempName = "StoneWall";
                break;
            case 14:
                tempName = "Crystal";
                tempCount = 1;
                tempPrice = 8;
                break;

        }
        // Gold equal to the price is enough: a player with 3 gold buying id 2 ends with 0 gold and
        // one HPBottle.
        if (referencePlayer.GetComponent<PlayerStats>().goldValue >= tempPrice)
        {
            referencePlayer.GetComponent<PlayerStats>().goldValue -= tempPrice;
            // Id 14 is not added as an inventory item; its count, 1 crystal for 8 gold, goes
            // straight into crystalValue.
            if (tempId != 14)
            {
            referencePlayer.GetComponent<InventoryDB>().addItem(new ContentOfInventory {  id= tempId, name = tempName, count = tempCount });
            }
            else
            {
            referencePlayer.GetComponent<PlayerStats>().crystalValue += tempCount;
            }
        }
        else
        {
            // A failed purchase changes neither gold nor inventory, and within this class only
            // Start hides this dialog again.
            warningDialogBox.SetActive(true);
        }

    }


}
