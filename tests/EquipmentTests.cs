/*
 * Checks equipping from inventory slots. The tests cover the torch burning down and returning,
 * weapon damage bonuses and swaps, breakage, stacking, and the restoring of equipped items after a
 * save and a restart with kept data. Each test starts a fresh game and adds items with explicit
 * ids and durabilities.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EquipmentTests
{
    static InventoryDB Inventory => World.Player.GetComponent<InventoryDB>();
    static PlayerEquipSystemBark Equip => World.Player.GetComponent<PlayerEquipSystemBark>();
    static PlayerAttack Attack => World.Player.GetComponent<PlayerAttack>();

    /// <summary>
    /// The slots are removed and recreated so that the lookup by name sees the inventory as it is
    /// now. The slot named "Slot" plus the item name is then chosen as if tapped.
    /// </summary>
    static void Choose(string item)
    {
        Inventory.removingSlots();
        Inventory.creatingSlots();
        World.Find("Slot" + item).GetComponent<SlotRefenceDB>().sendToReadyForUse();
    }

    [Fact]
    public void Torch_BurnsTwoASecond_AndGoesBackToTheInventoryWhenItBurnsOut()
    {
        World.Game();
        Inventory.addItem(new ContentOfInventory { id = 4, name = "Torch", count = 1 });
        // With 10 durability, burning at 2 a second leaves 10 − 2·2 = 6 after 2.1 s.
        Equip.tempDurability = 10;
        Choose("Torch");
        Assert.Empty(Inventory.items);
        World.Run(2.1f);
        Assert.Equal(6, Equip.torchEquiped.GetComponent<DB_Item>().durability);
        // By 7.1 s the torch has passed 10/2 = 5 s and burned out. It is expected back in the
        // inventory, with tempDurability reset to 300.
        World.Run(5);
        Assert.True(Equip.torchEquiped == null);
        Assert.Equal(1, Inventory.items.Single().count);
        Assert.Equal(300, Equip.tempDurability);
    }

    [Fact]
    public void Weapon_EquipAddsItsDamage_SwapReturnsTheFirst_UnequipTakesItBack()
    {
        World.Game();
        Inventory.addItem(new ContentOfInventory { id = 1, name = "Axe", count = 1, durability = 150 });
        Inventory.addItem(new ContentOfInventory { id = 15, name = "PickAxe", count = 1 });
        Choose("Axe");
        Assert.Equal(14, Attack.treeDamage);
        Assert.Equal(9, Attack.rockDamage);
        // A durability of 150 shows as half a bar, which implies a full bar of 300.
        Assert.Equal(0.5f, World.Get<UnityEngine.UI.Image>("WeaponDurability").fillAmount);
        // Swapping to the pick-axe returns the axe with its 150 durability intact and reverses the
        // bonuses: tree 9 and rock 14 instead of 14 and 9.
        Choose("PickAxe");
        World.Run(0.1f);
        Assert.Equal("PickAxe", Equip.weaponEquiped.GetComponent<DB_Item>().nameRes);
        Assert.Equal(new[] { "Axe" }, Inventory.items.Select(i => i.name));
        Assert.Equal(150, Inventory.items[0].durability);
        Assert.Equal(9, Attack.treeDamage);
        Assert.Equal(14, Attack.rockDamage);
        Equip.unEquipWeapon();
        // With nothing equipped, the tree damage falls to the bare-hand 4, and the pick-axe joins
        // the axe in the inventory.
        Assert.Equal(4, Attack.treeDamage);
        Assert.Equal(2, Inventory.items.Count);
    }

    [Fact]
    public void Weapon_BreaksWhenTheCostEqualsItsDurability_AndLosesItsBonus()
    {
        World.Game();
        Inventory.addItem(new ContentOfInventory { id = 1, name = "Axe", count = 1, durability = 10 });
        Choose("Axe");
        // The first hit leaves 10 − 5 = 5. The second reaches 0, which breaks the axe: nothing is
        // equipped, the bare-hand damage returns, and nothing goes back to the inventory.
        Equip.desDurability(5);
        Assert.Equal(5, Equip.weaponEquiped.GetComponent<DB_Item>().durability);
        Equip.desDurability(5);
        Assert.Null(Equip.weaponEquiped);
        Assert.Equal(4, Attack.treeDamage);
        Assert.Empty(Inventory.items);
    }

    [Fact]
    public void Inventory_StacksItems_KeepsWeaponsApart_AndTakesOneOff()
    {
        World.Game();
        Inventory.addItem(new ContentOfInventory { id = 7, name = "Log", count = 2 });
        Inventory.addItem(new ContentOfInventory { id = 7, name = "Log", count = 1 });
        Inventory.addItem(new ContentOfInventory { id = 1, name = "Axe", count = 1 });
        Inventory.addItem(new ContentOfInventory { id = 1, name = "Axe", count = 1 });
        // The logs of the same id merge into one stack of 2 + 1 = 3, while the two axes keep
        // separate entries.
        Assert.Equal(new[] { "Log x3", "Axe x1", "Axe x1" }, Inventory.items.Select(i => i.name + " x" + i.count));
        Inventory.creatingSlots();
        Assert.Equal(3, World.Find("InventoryPanel").transform.childCount);
        Assert.Equal(3, World.Get<SlotRefenceDB>("SlotLog").count);
        // Each call takes one off the first entry: the logs go 3 → 2 → 1 → 0 and the stack is
        // removed, which leaves the two axes.
        Inventory.removeItem(Inventory.items[0]);
        Inventory.removeItem(Inventory.items[0]);
        Inventory.removeItem(Inventory.items[0]);
        Assert.Equal(2, Inventory.items.Count);
    }

    [Fact]
    public void Restart_RestoresTheEquippedWeaponAndTorch_ThenEquipsFromTheInventoryAgain_AndForgetsWhatWasTakenOff()
    {
        World.Game();
        Inventory.addItem(new ContentOfInventory { id = 1, name = "Axe", count = 1, durability = 120 });
        Inventory.addItem(new ContentOfInventory { id = 4, name = "Torch", count = 1 });
        Choose("Axe");
        Choose("Torch");
        World.Get<SaveController>("SystemsCore").SaveAll();
        // After the restart the axe must come back equipped with its 120 durability and its tree
        // bonus of 14, and the torch must be lit.
        World.Game(keepData: true);
        World.Run(0.1f);
        Assert.Equal("Axe", Equip.weaponEquiped.GetComponent<DB_Item>().nameRes);
        Assert.Equal(120, Equip.weaponEquiped.GetComponent<DB_Item>().durability);
        Assert.NotNull(Equip.torchEquiped);
        Assert.Equal(14, Attack.treeDamage);
        Equip.unEquipWeapon();
        Equip.unEquipTorch();
        Choose("Axe");
        Choose("Torch");
        Assert.Empty(Inventory.items);
        // Only the torch is taken off before the second save, so after the restart the weapon must
        // be back and the torch must be absent.
        Equip.unEquipTorch();
        World.Run(0.1f);
        World.Get<SaveController>("SystemsCore").SaveAll();
        World.Game(keepData: true);
        World.Run(0.1f);
        Assert.NotNull(Equip.weaponEquiped);
        Assert.True(Equip.torchEquiped == null);
    }
}
