/*
 * Checks buying in the shop, first with a player and shop built by hand without a scene, then in
 * the Game scene, where opening the shop locks the controller.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    [Fact]
    public void BuyingMeatTakesOneGoldAndGivesTwoMeat_TooLittleGoldShowsTheWarning()
    {
        Host.Reset();
        var player = new GameObject("Player") { tag = "Player" };
        var stats = player.AddComponent<PlayerStats>();
        var inventory = player.AddComponent<InventoryDB>();
        var shop = new GameObject("Shop").AddComponent<ShopCoreBark>();
        shop.shopPanel = new GameObject("ShopPanel");
        shop.warningDialogBox = new GameObject("Warning");
        // One step lets the new components run before the gold is set.
        Host.Step();
        stats.goldValue = 1;

        // Item 3 costs 1 gold and gives 2 meat, so gold 1 goes to 0.
        shop.tryBuy(3);
        Assert.Equal(0, stats.goldValue);
        Assert.Equal(2, inventory.items.Find(i => i.name == "Meat").count);
        Assert.False(shop.warningDialogBox.activeSelf);

        // With no gold left, the warning shows and gold and meat stay as they were.
        shop.tryBuy(3);
        Assert.True(shop.warningDialogBox.activeSelf);
        Assert.Equal(0, stats.goldValue);
        Assert.Equal(2, inventory.items.Find(i => i.name == "Meat").count);
    }
}

public class ShopSceneTests
{
    [Fact]
    public void Shop_OpensLockingTheController_SellsCrystals_AndAllowsExactlyEnoughGold()
    {
        World.Game();
        var shop = World.Get<ShopCoreBark>("SystemsCore");
        var stats = World.Player.GetComponent<PlayerStats>();
        var controller = World.Player.GetComponent<UnitySampleAssets.Characters.FirstPerson.ModifyFirstPersonController>();
        shop.showHideShopPanel();
        Assert.True(World.Find("ShopPanel").activeSelf && controller.isLock);
        stats.goldValue = 8;
        // Item 14 is a crystal costing 8, so exactly 8 gold buys it and leaves 0; the crystal goes
        // to the stats, not the inventory.
        shop.tryBuy(14);
        Assert.Equal((0, 1), (stats.goldValue, stats.crystalValue));
        Assert.False(World.Find("ShopWarning").activeSelf);
        Assert.Empty(World.Player.GetComponent<InventoryDB>().items);
        shop.showHideShopPanel();
        Assert.False(World.Find("ShopPanel").activeSelf || controller.isLock);
    }
}
