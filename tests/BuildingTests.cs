/*
 * Exercises block placement. A rock 4 high is set just ahead of the player, and a stone block is
 * either chosen from the inventory or handed straight to the placement system. The placement
 * system lifts the block onto the rock's top. The test then checks what accepting and cancelling
 * do to the save list, the colliders, the UI buttons and the inventory count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildingTests
{
    static InventoryDB Inventory => World.Player.GetComponent<InventoryDB>();

    /// <summary>A rock 4 high just ahead of the player, and a stone block in the inventory.</summary>
    static void Ready()
    {
        World.Game();
        World.Stand(new Vector3(300, 0, 300));
        World.Put((GameObject)Resources.Load("GENERATION/Prefabs/Rocks/Rock1"), new Vector3(300, 0, 305));
        Inventory.addItem(new ContentOfInventory { id = 12, name = "StoneBlock", count = 2 });
    }

    [Fact]
    public void ChoosingABlock_PlacesItOnTheHighestSurface_AcceptKeepsIt_CancelGivesItBack()
    {
        Ready();
        Inventory.creatingSlots();
        World.Get<SlotRefenceDB>("SlotStoneBlock").sendToReadyForUse();
        var system = World.Get<SystemPlaceItemBark>("SystemsCore");
        var item = system.placingItem;
        Assert.True(World.Find("PlaceItemPanel").activeSelf);
        Assert.False(World.Get<UnityEngine.UI.Button>("InventoryButton").interactable);
        Assert.True(World.Player.GetComponent<UnitySampleAssets.Characters.FirstPerson.ModifyFirstPersonController>().isLock);
        // Holding the MouseTouchY axis at 1 for half a second pushes the block forward. It should
        // then rest on the rock's top at y 4 (to two decimals) and past z 304.
        Host.SetAxis("MouseTouchY", 1);
        World.Run(0.5f);
        Host.SetAxis("MouseTouchY", 0);
        Assert.Equal(4, item.transform.position.y, 2);
        Assert.True(item.transform.position.z > 304);
        system.acceptPlaceItem();
        Assert.Contains(item, World.Get<SaveAndLoad>("SystemsCore").objects);
        Assert.NotNull(item.transform.GetChild(0).GetComponent<BoxCollider>());
        Assert.True(World.Get<UnityEngine.UI.Button>("InventoryButton").interactable);
        // Two blocks were added and one was placed, so a single stack of one is expected.
        Assert.Equal(1, Inventory.items.Single().count);

        World.Get<SlotRefenceDB>("SlotStoneBlock").sendToReadyForUse();
        var second = system.placingItem;
        // Choosing the last block takes it out of the inventory, so the inventory stays empty
        // until the cancel below gives it back.
        Assert.Empty(Inventory.items);
        system.cancelPlaceItem();
        // The cancelled block is given a short run before the check that it is gone.
        World.Run(0.1f);
        Assert.True(second == null);
        Assert.Equal(1, Inventory.items.Single().count);
        Assert.False(World.Find("PlaceItemPanel").activeSelf);
    }

    [Fact]
    public void PlaceItem_LandsWhereTheCameraLooks_AndAcceptMakesAStoneBlockAnObstacle()
    {
        Ready();
        var place = World.Get<PlaceItem>("SystemsCore");
        var item = World.Put(Assets.Item("StoneBlock"), Vector3.zero);
        place.placingItem = item;
        place.turnOnSystemPlaceItem();
        Assert.False(World.Get<UnityEngine.UI.Button>("AttackButton").interactable);
        World.Run(0.1f);
        // The player stands at (300, 0, 300) and the rock is at z 305. The block is expected two
        // units ahead at z 302, raised to the rock's top at y 4.
        Assert.Equal(new Vector3(300, 4, 302), item.transform.position);
        place.acceptPlaceItem();
        Assert.NotNull(item.transform.GetChild(0).GetComponent<NavMeshObstacle>());
        Assert.NotNull(item.GetComponent<TreesVisibility>());
        Assert.Contains(item, World.Get<SaveAndLoad>("SystemsCore").objects);
        Assert.True(World.Get<UnityEngine.UI.Button>("AttackButton").interactable);
    }
}
