/*
 * Checks two Game-scene places that react to the player's position: a chest that opens, plays a
 * sound and restocks HP bottles, and a crystal that appears, is picked up and is deposited at an
 * altar.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlaceTests
{
    [Fact]
    public void Chest_OpensWhenThePlayerComes_PlaysItsSound_AndRestocksABottleOnItsTimer()
    {
        World.Game();
        World.Stand(World.Find("Chest").transform.position);
        World.Run(0.2f);
        var source = World.Get<AudioSource>("SystemsCore");
        Assert.Equal("OpenChest", source.clip.name);
        Assert.Single(Host.SceneObjects, g => g.name == "HPBottle(Clone)");
        World.Run(20);
        // Twenty more seconds let the restock timer add a second bottle.
        Assert.Equal(2, Host.SceneObjects.Count(g => g.name == "HPBottle(Clone)"));
    }

    [Fact]
    public void Crystal_ShowsWhenThePlayerIsNear_IsPickedUp_AndTheAltarTakesItOnce()
    {
        World.Game();
        var gem = World.Find("Crystal").transform.GetChild(0).gameObject;
        World.Run(0.1f);
        Assert.False(gem.activeSelf);
        World.Stand(new Vector3(30, 0, 36));
        World.Run(0.1f);
        Assert.True(gem.activeSelf);
        World.Stand(new Vector3(30, 0, 30));
        World.Run(0.5f);
        var stats = World.Player.GetComponent<PlayerStats>();
        Assert.Equal(1, stats.crystalValue);
        // Unity's overloaded equality makes a destroyed object compare equal to null.
        Assert.True(gem == null);
        var altar = World.Get<AltarUI>("SystemsCore");
        altar.DepositCrystal();
        // The second deposit, with no crystals left, changes nothing, so the altar keeps 1.
        altar.DepositCrystal();
        Assert.Equal((0, 1), (stats.crystalValue, World.Get<altarScript>("AltarStone").Crystals));
        Assert.Equal("1", World.Get<UnityEngine.UI.Text>("AltarCrystalText").text);
    }
}
