/*
 * Lets the player place an item in the world. turnOnSystemPlaceItem locks the panels and the
 * player, puts placingItem in front of the player and shows the panel. Update then moves the item
 * with the touch axes, relative to the player's facing, and sets it onto the highest solid surface
 * found under a helper object. acceptPlaceItem adds the item to the SaveAndLoad list, and
 * cancelPlaceItem returns it to the inventory and destroys it. Both finish through
 * turnOffSystemPlaceItem, which unlocks everything.
 */
using UnityEngine;

[RequireComponent(typeof(LockUnlockPanelBark))]
public class SystemPlaceItemBark : MonoBehaviour {

    public GameObject systemPlaceItemPanel;
    public GameObject placingItem;
    public GameObject referencePlayer;
    private float forwardSpeed;
    private float sideSpeed;
    public SaveAndLoad ganerationCore;
    private bool isPlacedItem;
    private bool isTurnSystem;

    public GameObject referenceTerrain;

    public GameObject emptyGO;

    public float tempPos;

    private bool isCovered;

    void Start ()
    {
        // emptyGO follows the item's horizontal moves while kept 100 units above it, and the
        // surface search casts down from it.
        emptyGO = new GameObject("emptyGO");
        referencePlayer = GameObject.FindGameObjectWithTag("Player");
        referenceTerrain = GameObject.FindGameObjectWithTag("Terrain");
        systemPlaceItemPanel.SetActive(false);
    }

    private bool isCollision=true;

    void Update ()
    {
        // Update only runs between turnOn and turnOff. turnOff also sets isPlacedItem, so either
        // flag stops it.
        if (isTurnSystem && !isPlacedItem) {
            // Axis values scaled by 5 become units per second once multiplied by Time.deltaTime.
            // For example, an axis value of 0.5 moves the item 2.5 units per second.
            sideSpeed = CnControls.CnInputManager.GetAxis("MouseTouchX") * 5;
            forwardSpeed = CnControls.CnInputManager.GetAxis("MouseTouchY") * 5;


           Vector3 translation = new Vector3(sideSpeed, 0, forwardSpeed);
           // Rotating by the player's rotation makes X sideways and Z forward as the player sees
           // them, instead of along world axes.
           translation = referencePlayer.transform.rotation * translation;
           emptyGO.transform.position+=translation*Time.deltaTime;

            // The item gets the same shift, so it still follows the input when the cast finds no
            // surface.
            placingItem.transform.position+=translation*Time.deltaTime;
            // The cast starts 100 units above the helper and has no length limit. Its radius,
            // 0.303030303 * 3 / 2, is about 0.45 units.
            RaycastHit[] hits = Physics.SphereCastAll(emptyGO.transform.position+ Vector3.up*100, 0.303030303f*3/2, -Vector3.up);
                // Starting at -100 means any hit lower than that is skipped.
                tempPos = -100;

                Debug.DrawRay(Vector3.up*5+placingItem.transform.position,Vector3.down*100);

            for (int i = 0; i < hits.Length; i++) {
                Debug.LogWarning(hits [i].collider + " i= " + i);
                // tempPos holds the highest point accepted so far, so the item ends up on the top
                // non-trigger surface and never on its own first child's collider; the hits come in
                // no set order, so a lower one is skipped.
                if (tempPos > hits [i].point.y) {
                    continue;
                }
                if (!hits [i].collider.isTrigger) {

                    if (hits [i].collider != placingItem.transform.GetChild(0).GetComponent<Collider>()) {
                        Debug.LogWarning(hits [i].collider + " Place " + i);
                        tempPos = hits [i].point.y;

                        placingItem.transform.position = hits [i].point;
                    }
                }
            }
        }
    }

    public void turnOnSystemPlaceItem()
    {
        // LockUnlockPanelBark is guaranteed on this object by RequireComponent.
        GetComponent<LockUnlockPanelBark>().lockPanels();
        
        // The lookups are repeated here in case those objects were missing when Start ran.
        if (referenceTerrain == null) {
            referenceTerrain =GameObject.FindGameObjectWithTag("Terrain");
        }
        
        if (referencePlayer == null) {
            referencePlayer =GameObject.FindGameObjectWithTag("Player");
        }
        isPlacedItem=false;
        isTurnSystem = true;
        // The item starts two units in front of the player, at the player's height, and Update
        // then sets it onto the surface.
        placingItem.transform.position = referencePlayer.transform.position + referencePlayer.transform.forward*2;
        // The helper starts 100 units above the item's start position.
        emptyGO.transform.position = referencePlayer.transform.position + referencePlayer.transform.forward*2+Vector3.up*100;
        systemPlaceItemPanel.SetActive(true);
        referencePlayer.GetComponent<UnitySampleAssets.Characters.FirstPerson.ModifyFirstPersonController>().isLock = true;
    }

    public void turnOffSystemPlaceItem()
    {
        isPlacedItem = true;
        isTurnSystem = false;
        GetComponent<LockUnlockPanelBark>().UnlockPanels();
        GetComponent<SystemPlaceItemBark>().systemPlaceItemPanel.SetActive(false);
        referencePlayer.GetComponent<UnitySampleAssets.Characters.FirstPerson.ModifyFirstPersonController>().isLock = false;    
    }

    public void acceptPlaceItem()
    {
        // The item goes into the save list before the reference is dropped. placingItem is null
        // afterwards, so a new item must be assigned before the next turnOnSystemPlaceItem.
        ganerationCore.GetComponent<SaveAndLoad>().objects.Add(placingItem);
        // The placed item's first child gets a BoxCollider only once the placement is accepted.
        placingItem.transform.GetChild(0).gameObject.AddComponent<BoxCollider>();
        placingItem = null;
        turnOffSystemPlaceItem();
    }

    public void cancelPlaceItem()
    {
        // The id, nameRes and count are read from DB_Item while the object still exists, before it
        // is destroyed below.
        referencePlayer.GetComponent<InventoryDB>().addItem(new ContentOfInventory(){ id = placingItem.GetComponent<DB_Item>().id,
                name = placingItem.GetComponent<DB_Item>().nameRes,
                count = placingItem.GetComponent<DB_Item>().count});
        //destroy Slots and created Slots
        referencePlayer.GetComponent<InventoryDB>().removingSlots();
        // The slots are rebuilt so the inventory shows the returned item.
        referencePlayer.GetComponent<InventoryDB>().creatingSlots();
        turnOffSystemPlaceItem();
        // Destroy takes effect at the end of the frame, so placingItem can still be used in the
        // calls above.
        Destroy(placingItem.gameObject);
    }

    private void OnCollisionEnter() {
        isCollision = true;
    }

    private void OnCollisionExit() {
        isCollision = false;
    }
}
