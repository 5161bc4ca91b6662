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
        Host.Step();
        stats.goldValue = 1;

        shop.tryBuy(3);
        Assert.Equal(0, stats.goldValue);
        Assert.Equal(2, inventory.items.Find(i => i.name == "Meat").count);
        Assert.False(shop.warningDialogBox.activeSelf);

        shop.tryBuy(3);
        Assert.True(shop.warningDialogBox.activeSelf);
        Assert.Equal(0, stats.goldValue);
        Assert.Equal(2, inventory.items.Find(i => i.name == "Meat").count);
    }
}
