/*
 * Lets the player set an item down where the main camera looks. While placement is on, each frame
 * casts a ray up to 10 units and takes the first solid hit in the returned order. It turns the
 * item to the player's facing and sets it on the highest solid surface below that point, found
 * with an upward and then a downward sphere cast. Accepting stores the item and adds a collider,
 * plus a nav obstacle for stone blocks and walls. Cancelling returns the item to the inventory and
 * destroys it.
 */
using UnityEngine;

public class PlaceItem : MonoBehaviour
{
    public SaveAndLoad ganerationCore;

    public GameObject placingItem;
    private GameObject referencePlayer;
    private float forwardSpeed;
    private float sideSpeed;
    private bool isCollision = true;
    private bool isPlacedItem;
    private bool isTurnSystem;
    private GameObject referenceTerrain;
    /// <summary>
    /// Scratch object whose position is the start of the downward sphere cast; it is created once
    /// in Start and reused every frame.
    /// </summary>
    private GameObject emptyGO;
    private float tempPos;
    private GameObject camera;
    /// <summary>
    /// Set once a solid hit has been used, so later hits of the same ray are ignored this frame.
    /// </summary>
    private bool isHitted;

    public bool isDebug;

    private void Start()
    {
        emptyGO = new GameObject("emptyGO");
        referencePlayer = GameObject.FindGameObjectWithTag("Player");
        referenceTerrain = GameObject.FindGameObjectWithTag("Terrain");
        camera = Camera.main.gameObject;
    }

    private void Update()
    {
        if (isTurnSystem && !isPlacedItem)
        {
            if (isDebug)
            {
                Debug.DrawRay(camera.transform.position, camera.transform.forward * 10, Color.red);
            }

            // RaycastAll gives no set order, so the hit used below is the first solid one in the
            // array, not necessarily the nearest.
            RaycastHit[] hits = Physics.RaycastAll(camera.transform.position, camera.transform.forward,10);
            RaycastHit hitInfo;

            isHitted = false;
            for (int i = 0; i < hits.Length; i++)
            {
                if (isHitted)
                {
                    break;
                }
                // Trigger colliders are passed over; only a solid hit sets the placement point.
                if (!hits[i].collider.isTrigger)
                {
                    placingItem.transform.rotation = referencePlayer.transform.rotation;
                    isHitted = true;


                    if (isDebug)
                    {
                        Debug.DrawRay(hits[i].point, Vector3.up * 1000, Color.yellow);
                    }

                    // An upward cast of radius 20/44 (about 0.45) with no length limit finds any
                    // ceiling above the hit. Starting half a unit below that ceiling keeps it from
                    // being chosen as the surface. Under open sky the start is 50 units up.
                    if (Physics.SphereCast(hits[i].point, 20f / 44, Vector3.up, out hitInfo))
                    {
                        emptyGO.transform.position = hitInfo.point - Vector3.up / 2;
                    }
                    else
                    {
                        emptyGO.transform.position = hits[i].point + Vector3.up * 50;
                    }

                    // The downward cast has no length limit either, so every solid collider in the
                    // column below the start can be returned.
                    RaycastHit[] downHits = Physics.SphereCastAll(emptyGO.transform.position, 20f / 44, -Vector3.up);
                    // -100 is the starting floor height; a hit lower than the best found so far
                    // is skipped, as the hits come in no set order.
                    tempPos = -100;
                    if (isDebug)
                    {
                        Debug.DrawRay(emptyGO.transform.position, Vector3.down * 100, Color.green);
                    }
                    for (int j = 0; j < downHits.Length; j++)
                    {
                        if (isDebug)
                        {
                            Debug.LogWarning(downHits[j].collider + " i= " + j);
                        }
                        if (tempPos > downHits[j].point.y)
                        {
                            continue;
                        }
                        if (!downHits[j].collider.isTrigger)
                            if (downHits[j].collider != placingItem.transform.GetChild(0).GetComponent<Collider>())
                            {
                                if (isDebug)
                                {
                                    Debug.LogWarning(downHits[j].collider + " Place " + j);
                                }
                                // Example: hits at y 0.0 and then 2.0 move the item to 0.0 and
                                // then to 2.0; in the reverse order the 0.0 hit is skipped and the
                                // item stays at 2.0.
                                tempPos = downHits[j].point.y;
                                // The item ends on the highest solid hit.
                                placingItem.transform.position = downHits[j].point;
                            }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Locks the attack button and starts placement, looking up the terrain and player again if
    /// Start did not find them.
    /// </summary>
    public void turnOnSystemPlaceItem()
    {
        GetComponent<LockUnlockPanelBark>().lockAttackButton();
        isPlacedItem = false;
        isTurnSystem = true;
        if (referenceTerrain == null)
        {
            referenceTerrain = GameObject.FindGameObjectWithTag("Terrain");
        }
        if (referencePlayer == null)
        {
            referencePlayer = GameObject.FindGameObjectWithTag("Player");
        }
        isPlacedItem = false;
        isTurnSystem = true;
    }

    /// <summary>
    /// Unlocks the attack button and stops the per-frame placement in Update.
    /// </summary>
    public void turnOffSystemPlaceItem()
    {
        GetComponent<LockUnlockPanelBark>().UnlockAttackButton();
        isPlacedItem = true;
        isTurnSystem = false;
    }


    /// <summary>
    /// Needs placingItem to be set and to carry a TypeHolder. The field is cleared here, so a new
    /// item must be assigned before the next placement.
    /// </summary>
    public void acceptPlaceItem()
    {
        ganerationCore.GetComponent<SaveAndLoad>().objects.Add(placingItem);
        placingItem.transform.GetChild(0).gameObject.AddComponent<BoxCollider>();
        // Only items with these two names get a NavMeshObstacle, so nav agents treat them as
        // obstacles.
        if (placingItem.GetComponent<TypeHolder>().nameObject == "StoneBlock" || placingItem.GetComponent<TypeHolder>().nameObject == "StoneWall")
        {
            placingItem.transform.GetChild(0).gameObject.AddComponent<NavMeshObstacle>();
        }
        placingItem.AddComponent<TreesVisibility>();
        placingItem = null;
        turnOffSystemPlaceItem();

    }

    public void cancelPlaceItem()
    {
        // Rebuilds an inventory entry from the item's DB_Item id, name and count, then recreates
        // the slots so the UI shows it. The world copy is destroyed last, after its values have
        // been read.
        referencePlayer.GetComponent<InventoryDB>().addItem(new ContentOfInventory { id = placingItem.GetComponent<DB_Item>().id, name = placingItem.GetComponent<DB_Item>().nameRes, count = placingItem.GetComponent<DB_Item>().count });
        referencePlayer.GetComponent<InventoryDB>().removingSlots();
        referencePlayer.GetComponent<InventoryDB>().creatingSlots();
        turnOffSystemPlaceItem();
        Destroy(placingItem.gameObject);
    }
}
