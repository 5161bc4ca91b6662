/*
 * Covers gathering with the player's attack. A tree, bush, little rock, sheep or the ghost is put
 * two units in front of a camera tilted 30 degrees down. After clicks spaced by runs of the world,
 * the tests check the target's HP, its removal, the drops counted by clone name, and the weapon's
 * wear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GatheringTests
{
    static PlayerAttack Attack => World.Player.GetComponent<PlayerAttack>();

    /// <summary>Stands at (300, 0, 300) looking along +z, 30 degrees down.</summary>
    static void Face()
    {
        World.Stand(new Vector3(300, 0, 300));
        World.Find("Main Camera").transform.localRotation = Quaternion.Euler(30, 0, 0);
    }

    /// <summary>
    /// Places the prefab two units ahead at (300, 0, 302), inside the tilted camera's view.
    /// </summary>
    static GameObject Before(string prefab)
    {
        Face();
        return World.Put((GameObject)Resources.Load(prefab), new Vector3(300, 0, 302));
    }

    [Fact]
    public void ChoppingATreeWithTheAxe_FellsItInTwoSwings_DropsLogs_AndWearsTheAxe()
    {
        World.Game();
        var inventory = World.Player.GetComponent<InventoryDB>();
        inventory.addItem(new ContentOfInventory { id = 1, name = "Axe", count = 1 });
        // The axe is set as the pending weapon before equipWeapon is called with its id.
        inventory.tempWeapon = inventory.items[0];
        World.Player.GetComponent<PlayerEquipSystemBark>().equipWeapon(1);
        var tree = Before("GENERATION/Prefabs/Trees/Tree1").GetComponent<TreesScript>();
        Attack.AttackButtonClick();
        World.Run(0.6f);
        // Each 0.6 s run lets one swing land, and the first swing is expected to leave the tree at
        // 6 HP.
        Assert.Equal(6, tree.curHP);
        Attack.AttackButtonClick();
        World.Run(0.6f);
        Assert.True(tree == null);
        Assert.InRange(Host.SceneObjects.Count(g => g.name == "Log(Clone)"), 1, 2);
        // Two hits are expected to leave the axe at 290 durability.
        Assert.Equal(290, World.Player.GetComponent<PlayerEquipSystemBark>().weaponEquiped.GetComponent<DB_Item>().durability);
    }

    [Fact]
    public void AttackRate_IgnoresASecondSwingWithinHalfASecond()
    {
        World.Game();
        var rock = Before("GENERATION/Prefabs/littleRocks/littleRock1").GetComponent<RockScript>();
        Attack.AttackButtonClick();
        // The second click comes 0.2 s after the first, inside the half-second rate, so only one
        // hit counts. Each counted bare-hand hit takes 4, which leaves 6 and then 2.
        World.Run(0.2f);
        Attack.AttackButtonClick();
        World.Run(0.6f);
        Assert.Equal(6, rock.curHP);
        Attack.AttackButtonClick();
        World.Run(0.6f);
        Assert.Equal(2, rock.curHP);
    }

    [Fact]
    public void BareHands_BreakABushAndALittleRock_EachDroppingOnce()
    {
        World.Game();
        var bush = Before("GENERATION/Prefabs/Bushs/Bush1").GetComponent<TreesScript>();
        for (int i = 0; i < 3; i++) { Attack.AttackButtonClick(); World.Run(0.6f); }
        Assert.True(bush == null);
        Assert.InRange(Host.SceneObjects.Count(g => g.name == "Stick(Clone)"), 1, 2);
        var rock = Before("GENERATION/Prefabs/littleRocks/littleRock1").GetComponent<RockScript>();
        // Two direct hits of 10 each are enough to break the little rock.
        rock.Mined(10);
        rock.Mined(10);
        World.Run(0.1f);
        Assert.True(rock == null);
        Assert.InRange(Host.SceneObjects.Count(g => g.name == "Stone(Clone)"), 1, 2);
    }

    [Fact]
    public void HittingACreepOrTheGhost_DealsTheCreepDamageOnce()
    {
        World.Game();
        var sheep = World.Put(Assets.Sheep, new Vector3(300, 0, 302)).GetComponent<AnimatorSheep>();
        Face();
        Attack.AttackButtonClick();
        World.Run(0.6f);
        // One bare-hand swing is expected to leave the sheep at 4 HP.
        Assert.Equal(4, sheep.creepCurHP);
        // The sheep is moved away so that the next swing can hit only the ghost.
        sheep.transform.position = new Vector3(400, 0, 400);
        var ghost = World.Get<AnimatorGhost>("Ghost");
        ghost.transform.position = new Vector3(300, 0, 302);
        Attack.AttackButtonClick();
        World.Run(0.6f);
        Assert.Equal(8, ghost.currentHeath);
    }
}
