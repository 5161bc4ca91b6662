/*
 * Checks world building, ground and sky following, saving and the survival rules of the Game
 * scene. A new game places generated objects and puts the player on the PlayerSpawn object. Saves
 * go to the test's data folder, so a restart with keepData continues from them. Timed rules are
 * checked against World.Run's 0.02-second steps.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void NewGame_BuildsTheWorldWithoutOverlap_AndPutsThePlayerOnTheSpawnFacingTheLookTarget()
    {
        World.Game();
        var objects = World.Get<SaveAndLoad>("SystemsCore").objects;
        var trees = objects.Where(o => o.GetComponent<TypeHolder>().nameObject == "Tree").ToList();
        Assert.InRange(trees.Count, 1, 30);
        // Every pair of trees must be more than 3 units apart; each pair is checked from both
        // sides.
        foreach (var a in trees)
            foreach (var b in trees.Where(b => b != a))
                Assert.True(Vector3.Distance(a.transform.position, b.transform.position) > 3);
        var spawn = objects.Single(o => o.CompareTag("PlayerSpawn"));
        Assert.Equal(spawn.transform.position, World.Player.transform.position);
        // A dot product above 0.99 keeps the player's facing within about 8 degrees of the look
        // target.
        var look = GameObject.FindGameObjectWithTag("SpawnLookTarget").transform.position - World.Player.transform.position;
        Assert.True(Vector3.Dot(World.Player.transform.forward, look.normalized) > 0.99f);
        // The ground is expected as 100 block clones, with the Ground object at the spawn.
        Assert.Equal(100, Host.SceneObjects.Count(g => g.name == "GroundBlock(Clone)"));
        Assert.Equal(spawn.transform.position, World.Find("Ground").transform.position);
        Assert.False(World.Find("MainUI").activeSelf);

        var defaults = new GameObject("Defaults");
        // A second generator with its own SaveAndLoad is built by hand, with ground radius 1 and
        // player spawning off.
        defaults.Add<GroundGeneration>(g => { g.GroundBlocks = Assets.GroundBlock; g.radiusBlocks = 1; });
        defaults.AddComponent<SaveAndLoad>();
        // A maximum of 1 for each of the 13 object types should still place at least one object of
        // every type, giving 13 distinct names.
        defaults.Add<Generation_v2>(g => { g.mainUI = World.Find("MainUI"); g.isSpawnPlayer = false; g.listOfmaxNum = Enumerable.Repeat(1, 13).ToArray(); });
        World.Run(0.02f);
        Assert.Equal(13, defaults.GetComponent<SaveAndLoad>().objects.Select(o => o.GetComponent<TypeHolder>().nameObject).Distinct().Count());
    }

    [Fact]
    public void GroundAndSky_FollowThePlayer()
    {
        World.Game();
        var ground = World.Find("Ground").transform;
        var start = ground.position;
        World.Player.transform.position += new Vector3(15, 0, -25);
        World.Run(0.1f);
        // The ground moves in steps of 10: a player offset of (15, 0, -25) moves it by (10, 0,
        // -20).
        Assert.Equal(start + new Vector3(10, 0, -20), ground.position);
        World.Run(1);
        Assert.True(Vector3.Distance(World.Find("Sky").transform.position, World.Player.transform.position) < 0.1f);
    }

    [Fact]
    public void SaveAll_ThenANewStart_ContinuesWithThePlaceAngleStatsAndWorld()
    {
        World.Game();
        var stats = World.Player.GetComponent<PlayerStats>();
        stats.goldValue = 7; stats.crystalValue = 2; stats.curHealth = 55;
        World.Player.transform.position = new Vector3(12, 0, 34);
        World.Player.transform.eulerAngles = new Vector3(0, 90, 0);
        var trees = World.Get<SaveAndLoad>("SystemsCore").objects.Count(o => o.name.StartsWith("Tree"));
        World.Get<SaveController>("SystemsCore").SaveAll();
        Assert.True(World.Find("SaveUI").activeSelf);

        World.Game(keepData: true);
        World.Run(0.2f);
        stats = World.Player.GetComponent<PlayerStats>();
        Assert.Equal(new Vector3(12, 0, 34), World.Player.transform.position);
        Assert.Equal(90, World.Player.transform.eulerAngles.y, 1);
        Assert.Equal((7, 2, 55f), (stats.goldValue, stats.crystalValue, stats.curHealth));
        Assert.Equal(trees, World.Get<SaveAndLoad>("SystemsCore").objects.Count(o => o.name == "Tree"));
        Assert.True(World.Find("MainUI").activeSelf);
    }

    [Fact]
    public void SaveBtnAndLoadfunc_UseTheSaveFileOfTheDataFolder_AndALoadTakesOnlyTheTypesOfASave()
    {
        World.Game();
        var save = World.Get<SaveAndLoad>("SystemsCore");
        var count = save.objects.Count;
        save.SaveBtn();
        save.LoadLocation();
        // A load adds to the objects already present, so saving n objects and loading once gives
        // 2n.
        Assert.Equal(2 * count, save.objects.Count);
        save.Savefunc();
        save.Loadfunc();
        World.Run(0.2f);
        // Saving the 2n objects and loading them again gives 4n.
        Assert.Equal(4 * count, save.objects.Count);
        save.isDestroyOnSave = true;
        save.SaveBtn();
        World.Run(0.02f);
        save.SaveBtn();
        var file = Path.Combine(Application.persistentDataPath, save.fileName);
        BinarySaver.Save(new System.Collections.Hashtable { { "Tree", new System.Collections.Generic.List<int>() } }, file);
        // A save whose Tree entry holds a list of ints is rejected with a SerializationException
        // instead of being loaded.
        Assert.Throws<System.Runtime.Serialization.SerializationException>(() => save.LoadLocation());
    }

    [Fact]
    public void SaveController_SavesOnItsTimer_AndAMissingSaveFileLoadsNothing()
    {
        World.Game();
        var core = World.Find("SystemsCore");
        core.GetComponent<SaveController>().saveRate = 2;
        core.GetComponent<SaveController>().timer = 0;
        World.Run(1.5f);
        // With saveRate 2 and the timer reset, nothing is saved at 1.5 seconds, but the position
        // is saved by 2.5.
        Assert.False(PlayerPrefs.HasKey("PosX"));
        World.Run(1);
        Assert.True(PlayerPrefs.HasKey("PosX"));
        foreach (var f in Directory.GetFiles(Application.persistentDataPath, "*.neo")) File.Delete(f);
        var count = core.GetComponent<SaveAndLoad>().objects.Count;
        // With the .neo files deleted, a load must leave the object count unchanged.
        core.GetComponent<SaveAndLoad>().LoadLocation();
        Assert.Equal(count, core.GetComponent<SaveAndLoad>().objects.Count);
    }

    [Fact]
    public void DayAndNight_NightFallsAndHuntersReachFar_ThenDayComesAndTheCounterRises()
    {
        World.Game();
        World.Get<SunController>("SystemsCore").dayLong = 20;
        var beacon = World.Get<Light>("BeaconLight");
        var sun = World.Get<Light>("Sun");
        var warrior = World.Put(Assets.Warrior, new Vector3(300, 0, 300)).GetComponent<AnimatorWarrior>();
        // With dayLong 20, night has come by 4 seconds and day returns by 14.
        World.Run(4);
        Assert.True(MySingletonClass.Instance.isNight);
        Assert.True(beacon.enabled && beacon.intensity > 0);
        // At night the warrior's reaction distance is expected to be 20000, and 6 by day.
        Assert.Equal(20000, warrior.reactionDistance);
        Assert.True(warrior.enabled);
        Assert.True(sun.intensity < 1);
        World.Run(10);
        Assert.False(MySingletonClass.Instance.isNight);
        Assert.False(beacon.enabled);
        Assert.Equal(6, warrior.reactionDistance);
        Assert.Equal("1", World.Get<UnityEngine.UI.Text>("DayText").text);
    }

    [Fact]
    public void Survival_HungerFalls_NightCools_FireWarms_AndNoHealthEndsTheGame()
    {
        World.Game();
        var stats = World.Player.GetComponent<PlayerStats>();
        World.Run(3.1f);
        // Three whole seconds are expected to bring eat to 297, while warmth stays at 100 by day.
        Assert.Equal(297, stats.curEat);
        Assert.Equal(100, stats.curWarmLevel);
        MySingletonClass.Instance.isNight = true;
        World.Run(5.1f);
        // Forcing night for 5.1 seconds lowers warmth to 98.
        Assert.Equal(98, stats.curWarmLevel);
        World.Stand(World.Find("FirePlace").transform.position);
        World.Run(1);
        Assert.True(stats.curWarmLevel > 98.5f);
        Assert.Equal(stats.curEat / stats.maxEat, stats.eatImage.fillAmount, 2);
        stats.curEat = 0;
        var health = stats.curHealth;
        World.Run(2.1f);
        Assert.True(stats.curHealth < health);
        stats.curHealth = 0;
        World.Run(0.1f);
        Assert.True(World.Find("GameOverPanel").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(PlayerPrefs.HasKey("PosX"));
    }
}
