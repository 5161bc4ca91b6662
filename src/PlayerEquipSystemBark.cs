/*
 * Manages the player's equipped weapon and torch. Equipping spawns the item prefab under a holder
 * object, adjusts PlayerAttack damage, and lights up slot icons, the attack button and durability
 * bars; unequipping reverses this and returns the item to InventoryDB. Start restores equipped
 * items from PlayerPrefs through the same equip methods, with load flags set so the inventory is
 * not charged again. Weapon durability falls through desDurability, and torch durability falls
 * through a coroutine once a second. saveEquipedObjects writes the state back for the next Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerEquipSystemBark : MonoBehaviour
{

    public Image weaponDurability;
    public Image torchDurability;

    public GameObject warningWeaponEquipedDialogBoxPanel;
    /// <summary>
    /// Set by equipWeapon and cleared by unEquipWeapon and destroyWeapon; while true, equipWeapon
    /// swaps weapons instead of stacking them.
    /// </summary>
    bool isWeaponEquiped = false;
    /// <summary>
    /// While true, equipTorch refuses and only shows the warning panel.
    /// </summary>
    bool isTorchEquiped = false;
    public Button buttonAttack;
    Image weaponSlotImage;
    Image torchSlotImage;
    Image buttonAttackImage;

    public Button weaponSlotButton;
    public Button torchSlotButton;

    public GameObject weaponBox;
    public GameObject torchBox;

    /// <summary>
    /// Inventory on the same object; its tempWeapon and tempItem hold the entry about to be
    /// equipped.
    /// </summary>
    InventoryDB referenceDB;

	public PlayerAttack playerAttackScript;

    public GameObject weaponEquiped;
    public GameObject torchEquiped;

    /// <summary>
    /// Stored under the EquipedWeapon key; only ids 1 and 15 spawn a model.
    /// </summary>
    int equipedWeaponId;
    /// <summary>
    /// Durability given to the next torch spawned; unEquipTorch stores the torch's remaining value
    /// here and destroyTorch resets it to 300.
    /// </summary>
    public int tempDurability;


    /// <summary>
    /// True only around the equip calls in Start, so restored items are not removed from the
    /// inventory a second time.
    /// </summary>
    bool isLoadFromSaveWeapon;
    bool isLoadFromSaveTorch;

    Coroutine torchRoutine;


    void Start()
    {
		// Falls back to a PlayerAttack on this object when none is assigned in the Inspector.
		if (playerAttackScript == null) {
			playerAttackScript = gameObject.GetComponent<PlayerAttack> ();
		}

        // Both slot buttons need their icon Image as the third child, and the attack button needs
        // its icon as the second child.
        weaponSlotImage = weaponSlotButton.transform.GetChild(2).GetComponent<Image>();
        torchSlotImage = torchSlotButton.transform.GetChild(2).GetComponent<Image>();

        buttonAttackImage = buttonAttack.transform.GetChild(1).GetComponent<Image>();

        // Fetched before the restore branch because equipWeapon and equipTorch read tempWeapon and
        // tempItem through it.
        referenceDB = GetComponent<InventoryDB>();
                                //Если сейвы есть
        if(PlayerPrefs.HasKey("PosX")){
        //Восстанавливаем оружение в руках
            if (PlayerPrefs.HasKey("EquipedWeapon"))
            {
                isLoadFromSaveWeapon = true;
                // A fresh entry carries the saved durability, defaulting to 300, because
                // equipWeapon copies durability from tempWeapon.
                referenceDB.tempWeapon = new ContentOfInventory { durability = PlayerPrefs.GetInt("EquipedWeaponDurability", 300) };
                equipWeapon(PlayerPrefs.GetInt("EquipedWeapon"));
                isLoadFromSaveWeapon = false;
            }else{
                Debug.Log("From PlayerStats Сохранение экипированного оружия не найдено");
                isLoadFromSaveWeapon = false;
            }

            if(PlayerPrefs.HasKey("EquipedTorch")){
                isLoadFromSaveTorch = true;
                // Torch durability is not read from PlayerPrefs; the restored torch takes the
                // value in tempDurability.
                equipTorch();
                isLoadFromSaveTorch = false;
            }else{
                isLoadFromSaveTorch = false;
                Debug.Log("From PlayerStats Сохранение экипированного факела не найдено");
            }
        }else{
            //Если же сейв-ов нет, то удаляю недействительные ключи
            PlayerPrefs.DeleteKey("EquipedWeapon");
            PlayerPrefs.DeleteKey("EquipedTorch");

        }
    }

    /// <summary>
    /// Writes keys for items held now and deletes them for what is not held. Unity's bool test is
    /// false once an object is destroyed, so a removed weapon deletes its key.
    /// </summary>
    public void saveEquipedObjects(){
        if(weaponEquiped){
            PlayerPrefs.SetInt("EquipedWeapon",equipedWeaponId);
            PlayerPrefs.SetInt("EquipedWeaponDurability",weaponEquiped.GetComponent<DB_Item>().durability);
        }else PlayerPrefs.DeleteKey("EquipedWeapon");

        if(torchEquiped){
            // Start only checks that this key exists; the value 1 carries no data.
            PlayerPrefs.SetInt("EquipedTorch",1);
        }else PlayerPrefs.DeleteKey("EquipedTorch");
    }


    public void equipWeapon(int weaponId)
    {
        Debug.LogWarning("equipWeapon");
        if (!isWeaponEquiped)
        {
            // Covers calls that arrive before Start has fetched the component.
            if (referenceDB == null)
            {
                referenceDB = GetComponent<InventoryDB>();
            }

            equipedWeaponId = weaponId;

            // A normal equip takes the chosen entry out of the inventory; its durability is still
            // read from that same tempWeapon below, so the caller must set tempWeapon first.
            if(!isLoadFromSaveWeapon){
                referenceDB.removeWeapon(referenceDB.tempWeapon);
            }
            isWeaponEquiped = true;
            // Only ids 1 and 15 have a model; any other id still sets the flag and stores the id,
            // but nothing is spawned.
            switch (weaponId)
            {
                case 1:
                        Debug.Log("PlayerEquipSystemBark: топор экипирован");
												weaponEquiped = Instantiate(Resources.Load("Items/Axe") as GameObject, weaponBox.transform.position, weaponBox.transform.rotation);
                        weaponEquiped.GetComponent<DB_Item>()._typeObjectInventory = DB_Item.TypeObjectInventory.inside;//для отличия от дропа


                        weaponEquiped.transform.SetParent(weaponBox.transform);
                        changeDamage(weaponEquiped, true);//добавляю доп урон в зависимости от предмета
                        weaponSlotImage.color = new Color(255, 255, 255, 255);//для визуализации экипировки в инвентаре
                        weaponSlotImage.sprite = Resources.Load<Sprite>("Icons/" + weaponEquiped.GetComponent<DB_Item>().nameRes);
                        buttonAttackImage.color = new Color(255, 255, 255, 255);//для визуализации экипировки в диалоге
                        buttonAttackImage.sprite = Resources.Load<Sprite>("Icons/" + weaponEquiped.GetComponent<DB_Item>().nameRes);
                        
                        //включаем шкалу прочности
                        weaponEquiped.GetComponent<DB_Item>().durability = referenceDB.tempWeapon.durability;
                        // On the load path tempWeapon holds the saved durability. For example, 150
                        // gives a half-filled bar, and values over 300 show a full bar.
                        weaponDurability.fillAmount = (float)weaponEquiped.GetComponent<DB_Item>().durability / 300;
                        weaponDurability.color = Color.white;


                    break;
                // Same steps as case 1, using the PickAxe prefab.
                case 15:
                        Debug.Log("PlayerEquipSystemBark: кирка экипирована");
                        weaponEquiped = Instantiate(Resources.Load("Items/PickAxe") as GameObject, weaponBox.transform.position, weaponBox.transform.rotation);
                        weaponEquiped.GetComponent<DB_Item>()._typeObjectInventory = DB_Item.TypeObjectInventory.inside;//для отличия от дропа


                        weaponEquiped.transform.SetParent(weaponBox.transform);
                        changeDamage(weaponEquiped, true);//добавляю доп урон в зависимости от предмета

                        weaponSlotImage.color = new Color(255, 255, 255, 255);//для визуализации экипировки в инвентаре
                        weaponSlotImage.sprite = Resources.Load<Sprite>("Icons/" + weaponEquiped.GetComponent<DB_Item>().nameRes);
                        buttonAttackImage.color = new Color(255, 255, 255, 255);//для визуализации экипировки в диалоге
                        buttonAttackImage.sprite = Resources.Load<Sprite>("Icons/" + weaponEquiped.GetComponent<DB_Item>().nameRes);
                        
                        //включаем шкалу прочности
                        weaponEquiped.GetComponent<DB_Item>().durability = referenceDB.tempWeapon.durability;
                        weaponDurability.fillAmount = (float)weaponEquiped.GetComponent<DB_Item>().durability / 300;
                        weaponDurability.color = Color.white;
                    break;
            }
            Debug.LogWarning("equipWeapon Finished");
        }
        else
        {
            Debug.Log("Оружие уже экипировано");
            //При замене оружия
            unEquipWeapon();
            equipWeapon(weaponId);

        }
    }

    /// <summary>
    /// Splits the item's damageScores over the three PlayerAttack values by damage type. Creep
    /// damage always gets the full amount, the matching target gets the full amount, and the rest
    /// get half; wood gives full tree damage. For example, a rock item with 10 points adds 5 to
    /// tree, 10 to creep and 10 to rock. Removal subtracts the same split, so the item's type and
    /// score must not change between adding and subtracting.
    /// </summary>
    public void changeDamage(GameObject weaponEquiped, bool isPlus)
    {
				//Больше - плюс, меньше - минус
				if (!isPlus) {
					switch (weaponEquiped.GetComponent<DB_Item> ()._typeOfDamage) {
					case DB_Item.TypeOfDamage.wood:
						playerAttackScript.treeDamage -= weaponEquiped.GetComponent<DB_Item> ().damageScores;
						playerAttackScript.creepDamage -= weaponEquiped.GetComponent<DB_Item> ().damageScores;
						playerAttackScript.rockDamage -= weaponEquiped.GetComponent<DB_Item> ().damageScores / 2;
						break;
					case DB_Item.TypeOfDamage.rock:
						playerAttackScript.treeDamage -= weaponEquiped.GetComponent<DB_Item> ().damageScores / 2;
						playerAttackScript.creepDamage -= weaponEquiped.GetComponent<DB_Item> ().damageScores;
						playerAttackScript.rockDamage -= weaponEquiped.GetComponent<DB_Item> ().damageScores;
						break;
					case DB_Item.TypeOfDamage.creep:
						playerAttackScript.treeDamage -= weaponEquiped.GetComponent<DB_Item> ().damageScores / 2;
						playerAttackScript.creepDamage -= weaponEquiped.GetComponent<DB_Item> ().damageScores;
						playerAttackScript.rockDamage -= weaponEquiped.GetComponent<DB_Item> ().damageScores / 2;
						break;
					}
				} else {
					switch (weaponEquiped.GetComponent<DB_Item> ()._typeOfDamage) {
					case DB_Item.TypeOfDamage.wood:
						playerAttackScript.treeDamage += weaponEquiped.GetComponent<DB_Item> ().damageScores;
						playerAttackScript.creepDamage += weaponEquiped.GetComponent<DB_Item> ().damageScores;
						playerAttackScript.rockDamage += weaponEquiped.GetComponent<DB_Item> ().damageScores / 2;
						break;
					case DB_Item.TypeOfDamage.rock:
						playerAttackScript.treeDamage += weaponEquiped.GetComponent<DB_Item> ().damageScores / 2;
						playerAttackScript.creepDamage += weaponEquiped.GetComponent<DB_Item> ().damageScores;
						playerAttackScript.rockDamage += weaponEquiped.GetComponent<DB_Item> ().damageScores;
						break;
					case DB_Item.TypeOfDamage.creep:
						playerAttackScript.treeDamage += weaponEquiped.GetComponent<DB_Item> ().damageScores / 2;
						playerAttackScript.creepDamage += weaponEquiped.GetComponent<DB_Item> ().damageScores;
						playerAttackScript.rockDamage += weaponEquiped.GetComponent<DB_Item> ().damageScores / 2;
						break;
					}
				}
    }
    /// <summary>
    /// Returns the held weapon to the inventory with its current durability, removes its damage
    /// bonus and dims its icons.
    /// </summary>
    public void unEquipWeapon()
    {
        if(weaponEquiped ==null){
            return;
        }
        isWeaponEquiped = false;
        changeDamage(weaponEquiped, false);//удаляю доп урон
        // Dividing by 256 scales every channel, alpha included, to about 0.004, which leaves the
        // image nearly invisible.
        weaponSlotImage.color = Color.white/256;//для визуализации экипировки в инвентаре
        buttonAttackImage.color = Color.white / 256;//для визуализации экипировки в диалоге
        weaponDurability.color = Color.white/256;

        DB_Item item = weaponEquiped.GetComponent<DB_Item>();
        GetComponent<InventoryDB>().addItem(new ContentOfInventory
        {
            id = item.id,
            name = item.nameRes,
            count = item.count,
            durability = item.durability

        });
        // Unlike destroyWeapon, this does not set the field to null; it keeps the destroyed
        // object.
        Destroy(weaponEquiped.gameObject);
    }
    /// <summary>
    /// Used when durability runs out: it removes the damage bonus and destroys the model without
    /// returning anything to the inventory. It expects a weapon to be held; desDurability checks
    /// that before calling it.
    /// </summary>
    public void destroyWeapon()
    {
        changeDamage(weaponEquiped, false);//удаляю доп урон
        weaponSlotImage.color = Color.white / 256;//для визуализации экипировки в инвентаре
        buttonAttackImage.color = Color.white / 256;//для визуализации экипировки в диалоге
        weaponDurability.color = Color.white / 256;

        Destroy(weaponEquiped.gameObject);
        weaponEquiped = null;
        isWeaponEquiped = false;
    }

    /// <summary>
    /// Spends disDurability points, and the weapon breaks when the cost reaches or exceeds what is
    /// left. For example, 150 durability and a cost of 30 leave 120 and a bar at 0.4, while 5 left
    /// and a cost of 5 destroy it.
    /// </summary>
    public void desDurability(int disDurability){
        if(weaponEquiped!=null){
            if(weaponEquiped.GetComponent<DB_Item>().durability>disDurability){
                weaponEquiped.GetComponent<DB_Item>().durability -=disDurability;
                weaponDurability.fillAmount = (float)weaponEquiped.GetComponent<DB_Item>().durability / 300;

            }else{
                destroyWeapon();
            }
        }
    }








    /// <summary>
    /// Unlike equipWeapon, this does not swap; with a torch already held, it only opens the warning
    /// panel.
    /// </summary>
    public void equipTorch()
    {
        if (!isTorchEquiped)
        {
            if(!isLoadFromSaveTorch){
                // A normal equip removes tempItem from the inventory; the load path skips this
                // step.
                referenceDB.removeItem(referenceDB.tempItem);
            }
            isTorchEquiped = true;
            Debug.Log("FROM PlayerEquipSystemBark факел экипирован");
            // Spawned with identity rotation rather than the holder's rotation.
            torchEquiped = Instantiate(Resources.Load("Items/Torch") as GameObject,
                torchBox.transform.position,
                Quaternion.identity);
            torchEquiped.GetComponent<DB_Item>()._typeObjectInventory = DB_Item.TypeObjectInventory.inside;//для отличия от дропа


            torchEquiped.transform.SetParent(torchBox.transform);

            torchSlotImage.color = Color.white;//для визуализации экипировки в инвентаре
            //включаем шкалу прочности
            torchDurability.color = Color.white;
            // This is 300 after a burn-out, or whatever was left when unEquipTorch last ran.
            torchEquiped.GetComponent<DB_Item>().durability = tempDurability;
            torchSlotImage.sprite = Resources.Load<Sprite>("Icons/" + torchEquiped.GetComponent<DB_Item>().nameRes);

            // The handle is kept so both torch removal paths can stop the drain.
            torchRoutine = StartCoroutine(torchCourutine());


        }
        else
        {
            warningWeaponEquipedDialogBoxPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Each second takes 2 points, so a torch starting at 300 lasts 150 seconds and its bar drops
    /// by 2/300 per tick. Once fewer than 2 points remain, it calls destroyTorch, which stops this
    /// coroutine through torchRoutine.
    /// </summary>
    IEnumerator torchCourutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            if (torchEquiped.GetComponent<DB_Item>().durability <2)
            {
				destroyTorch ();
            }
            else{
                torchEquiped.GetComponent<DB_Item>().durability -= 2;
                torchDurability.fillAmount = (float)torchEquiped.GetComponent<DB_Item>().durability / 300;
            }
        }

    }




    /// <summary>
    /// Burn-out path: the next torch starts at 300 durability, and the spent torch is still added
    /// back to the inventory as an entry with no durability set.
    /// </summary>
    public void destroyTorch()
    {
        if (torchEquiped == null)
        {
            return;
        }
        tempDurability = 300;
        if (torchRoutine != null) StopCoroutine(torchRoutine);
        isTorchEquiped = false;
		torchSlotImage = torchSlotButton.transform.GetChild(2).GetComponent<Image>();//заново получаем все изменения

        weaponDurability.color = Color.white / 256;
        torchSlotImage.color = Color.white / 256;
        torchDurability.color = Color.white / 256;

        GetComponent<InventoryDB>().addItem(new ContentOfInventory
        {
            id = torchEquiped.GetComponent<DB_Item>().id,
            name = torchEquiped.GetComponent<DB_Item>().nameRes,
            count = torchEquiped.GetComponent<DB_Item>().count
        });
        Destroy(torchEquiped.gameObject);     
    }

    /// <summary>
    /// Manual removal keeps the remaining durability in tempDurability, so equipping a torch again
    /// resumes from it; the inventory entry itself gets no durability.
    /// </summary>
    public void unEquipTorch()  
    {
        if (torchEquiped == null)
        {
            return;
        }
        tempDurability = torchEquiped.GetComponent<DB_Item>().durability;
        if (torchRoutine != null) StopCoroutine(torchRoutine);
        isTorchEquiped = false;
        torchSlotImage = torchSlotButton.transform.GetChild(2).GetComponent<Image>();

        torchDurability.color = Color.white / 256;
        torchSlotImage.color = Color.white / 256;
      
        GetComponent<InventoryDB>().addItem(new ContentOfInventory
        {
            id = torchEquiped.GetComponent<DB_Item>().id,
            name = torchEquiped.GetComponent<DB_Item>().nameRes,
            count = torchEquiped.GetComponent<DB_Item>().count
        });
        Destroy(torchEquiped.gameObject);
    }
}
