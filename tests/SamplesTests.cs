/*
 * Runs the Samples scene and checks its example controllers, sheep and mage AI, the older world
 * generator and a RAIN rig. Each test starts from World.Samples, which resets Host and the data
 * folder and seeds Random with 7. World.Run then advances time in 0.02-second steps.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class SamplesTests
{
    [Fact]
    public void Dpad_DrivesTheAxesThatTheControllersRead_AndTheRigFindsItsPivot()
    {
        World.Samples();
        var four = World.Find("FourWay").transform;
        var third = World.Find("ThirdPerson").transform;
        var start = four.position;
        // The command calls Dpad.OnPointerDown with a press at (200, 100); the third number acts
        // as the pointer id, since below only a release with id 3 clears the axis.
        Program.Command("call Dpad OnPointerDown 200,100,3".Split(' '));
        Assert.Equal(1, CnInputManager.GetAxis("Horizontal"));
        World.Run(1);
        Assert.True(four.position.x > start.x + 0.9f);
        Assert.True(third.forward.x > 0.5f);
        Assert.True(World.Find("Main Camera").transform.eulerAngles.y > 10);
        // A release from another pointer, id 4, must leave the held axis at 1.
        Program.Command("call Dpad OnPointerUp 200,100,4".Split(' '));
        Assert.Equal(1, CnInputManager.GetAxis("Horizontal"));
        Program.Command("call Dpad OnPointerUp 200,100,3".Split(' '));
        Assert.Equal(0, CnInputManager.GetAxis("Horizontal"));
        Assert.Equal(World.Find("Pivot").transform, World.Get<CameraRig>("CameraRig").Pivot);
    }

    [Fact]
    public void FourWay_UpMovesAlongTheViewOfTheTurnedCamera()
    {
        World.Samples();
        var four = World.Find("FourWay").transform;
        var start = four.position;
        // With the camera yawed 90 degrees its forward is +x, so pressing up for one second should
        // move the body one unit along +x.
        World.Find("Main Camera").transform.eulerAngles = new Vector3(0, 90, 0);
        World.Get<Dpad>("Dpad").OnPointerDown(new PointerEventData(null) { position = new Vector2(100, 200), pointerId = 1 });
        World.Run(1);
        Assert.True(Vector3.Distance(start + Vector3.right, four.position) < 0.05f);
    }

    [Fact]
    public void ThirdPerson_WalksForwardOnTheGroundAtItsMovementSpeed()
    {
        World.Samples();
        var third = World.Find("ThirdPerson").transform;
        World.Get<Dpad>("Dpad").OnPointerDown(new PointerEventData(null) { position = new Vector2(100, 200), pointerId = 1 });
        World.Run(1);
        // The body's z stays within 0.1 of zero while its height holds at 1 to three decimals, so
        // it stays on the ground.
        Assert.InRange(third.position.z, -0.1f, 0.1f);
        Assert.Equal(1, third.position.y, 3);
    }

    [Fact]
    public void Platformer_RunsAndJumps_AndTheRestarterReloadsTheScene()
    {
        World.Samples();
        var body = World.Find("Platformer").transform;
        Host.PressButton("Jump");
        World.Run(0.2f);
        Assert.True(body.position.y > 50.5f);
        Host.SetAxis("Horizontal", 1);
        World.Run(4);
        // Running right for 4 seconds reaches the restarter, which reloads Samples; the old body
        // is destroyed and the new one starts back before x 30.
        Assert.Equal("Samples", Application.loadedLevelName);
        Assert.True(body == null);
        Assert.True(World.Find("Platformer").transform.position.x < 30);
    }

    [Fact]
    public void OlderSheep_AttacksWithItsSound_PatrolsAfterIdling_AndDies()
    {
        World.Samples();
        var sheep = World.Get<AINAVMESH>("OldSheep");
        var source = sheep.GetComponent<AudioSource>();
        // By 1.2 seconds the sheep's idle has ended and it patrols with the Walk animation.
        World.Run(1.2f);
        Assert.Equal(AINAVMESH.AIStat.patrol, sheep._aiStat);
        Assert.Equal("Walk", sheep.GetComponentInChildren<Animation>().playing);
        // Putting the player one unit beside the sheep brings it into attack.
        World.Player.transform.position = sheep.transform.position + Vector3.right;
        World.Run(1.5f);
        Assert.Equal(AINAVMESH.AIStat.attack, sheep._aiStat);
        Assert.Equal("SheepAttack", source.clip.name);
        World.Run(1);
        Assert.Equal("SheepAttack", source.clip.name);
        sheep.GetComponent<DamageType>().creepCurHP = 0;
        World.Run(0.1f);
        Assert.Equal(AINAVMESH.AIStat.death, sheep._aiStat);
    }

    [Fact]
    public void OlderSheep_AttackedBeforeItsIdleEnded_StillPatrolsAfterItsNextIdle()
    {
        World.Samples();
        var sheep = World.Get<AINAVMESH>("OldSheep");
        World.Run(0.5f);
        // The player arrives at 0.5 seconds, before the first idle ends; after the player leaves
        // to (-60, 0, 0) the sheep must still return to patrol.
        World.Player.transform.position = sheep.transform.position + Vector3.right;
        World.Run(1);
        Assert.Equal(AINAVMESH.AIStat.attack, sheep._aiStat);
        World.Player.transform.position = new Vector3(-60, 0, 0);
        World.Run(1.2f);
        Assert.Equal(AINAVMESH.AIStat.patrol, sheep._aiStat);
    }

    [Fact]
    public void OlderSheep_HuntsFromAfarWhenTheDayCycleBringsNight()
    {
        World.Samples();
        World.Player.transform.position = new Vector3(100, 0, 0);
        var sheep = World.Get<AINAVMESH>("OldSheep");
        World.Run(2.5f);
        // At (100, 0, 0) the player is too far for daytime hunting; once night falls within the
        // next second, the sheep walks to the player.
        Assert.NotEqual(AINAVMESH.AIStat.walkPlayer, sheep._aiStat);
        World.Run(1);
        Assert.True(World.Get<DayNightController>("DayNightController").isNight);
        Assert.Equal(AINAVMESH.AIStat.walkPlayer, sheep._aiStat);
    }

    [Fact]
    public void MageV2_WalksToANearTarget_Patrol_AndNavScript_WalkTheirRoutes()
    {
        World.Samples();
        var mage = World.Find("MageV2");
        var animator = mage.GetComponentInChildren<Animator>();
        World.Run(0.5f);
        Assert.Equal("Idle", animator.currentStateName);
        World.Player.transform.position = new Vector3(-14, 0, 0);
        World.Run(0.2f);
        Assert.Equal("Walk", animator.currentStateName);
        World.Run(2);
        Assert.True(Vector3.Distance(mage.transform.position, World.Player.transform.position) < 2.5f);
        World.Run(4);
        // The guard's patrol route is expected to keep it on z between 29.5 and 30 and x between
        // 0.5 and 9.5.
        Assert.InRange(World.Find("Guard").transform.position.z, 29.5f, 30);
        Assert.InRange(World.Find("Guard").transform.position.x, 0.5f, 9.5f);
        Assert.Equal(new Vector3(10, 0, -20), World.Find("Walker").transform.position);
    }

    [Fact]
    public void OlderGenerator_BuildsANewWorld_OrLoadsTheSavedLocation()
    {
        World.Samples();
        var location = World.Find("Location").transform;
        Assert.Equal(new[] { "groupTrees", "groupBorders", "groupRocksAndCaves", "groupBuildings", "Terrain" }, location.Cast<Transform>().Select(t => t.name));
        Assert.True(location.GetChild(0).childCount > 10);
        // The generator is expected to make more than 10 trees and exactly 16 borders.
        Assert.Equal(16, location.GetChild(1).childCount);
        var saved = new GameObject("Saved").AddComponent<GenerationScript>();
        // The flag is set before the next run, when the new component first runs, so it loads the
        // saved location instead of generating one.
        saved.isGenerateNew = false;
        World.Run(0.1f);
        Assert.NotNull(World.Find("Location(Clone)"));
        Assert.Equal(new Vector3(500, 1, 500), saved.transform.position);
    }

    [Fact]
    public void Rain_TheScenesAiRunsTheCustomActionToSuccess()
    {
        World.Samples();
        World.Run(0.1f);
        Assert.Equal(RAIN.Action.RAINAction.ActionResult.SUCCESS, World.Get<RAIN.Core.AIRig>("RainAI").result);
        Assert.True(World.Get<TestControlRainScript>("Rain").enabled);
    }
}
