/*
 * Drives creeps and the ghost through whole fights in the running world. The tests step time, move
 * the player or the creep, and set health to zero. They then read the animator state names, the
 * player's health and warmth, drops counted by clone name, and whether each spawn spot holds a
 * fresh creep again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CreepTests
{
    /// <summary>
    /// Steps the world in 0.02 s ticks for about seconds/0.02 ticks (about 100 for 2 s) and records
    /// the animator's state name after each tick. A name is added only when it differs from the
    /// last one recorded, so Idle, Idle, Chase, Chase, Attack becomes [Idle, Chase, Attack]. Null
    /// names are skipped.
    /// </summary>
    static List<string> Watch(Animator animator, float seconds)
    {
        var seen = new List<string>();
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Host.Step(0.02f);
            if (animator && animator.currentStateName != null && (seen.Count == 0 || seen.Last() != animator.currentStateName)) seen.Add(animator.currentStateName);
        }
        return seen;
    }

    [Fact]
    public void Warrior_GoesFromIdleToChaseToAttackAsThePlayerComesNear_AndThePlayerLosesHealth()
    {
        World.Game();
        World.Stand(new Vector3(300, 0, 290));
        var warrior = World.Put(Assets.Warrior, new Vector3(300, 0, 300));
        var animator = warrior.GetComponentInChildren<Animator>();
        var stats = World.Player.GetComponent<PlayerStats>();

        // With the player 10 units away, the warrior is expected to stay out of Chase for two
        // seconds.
        var far = Watch(animator, 2);
        Assert.Equal("Idle", far[0]);
        Assert.DoesNotContain("Chase", far);
        // Putting the player 1.5 units in front of the warrior brings it into reach.
        World.Player.transform.position = warrior.transform.position + new Vector3(0, 0, -1.5f);
        var near = Watch(animator, 2);
        // SkipWhile drops everything before the first Chase, and Take(2) keeps Chase and the next
        // state. For example, [Idle, Chase, Attack] gives [Chase, Attack], so Attack must come
        // straight after Chase.
        Assert.Equal(new[] { "Chase", "Attack" }, near.SkipWhile(s => s != "Chase").Take(2));
        Assert.True(stats.curHealth < 100);
    }

    [Fact]
    public void Warrior_DeathDropsAtMostOnce_AndTheSpotRespawnsIt()
    {
        World.Game();
        World.Stand(new Vector3(300, 0, 290));
        var spot = World.Put((GameObject)Resources.Load("GENERATION/Prefabs/CreepSpawnSpots/CreepSpawnSpot1"), new Vector3(300, 0, 300));
        World.Run(0.5f);
        var first = spot.GetComponentInChildren<AnimatorWarrior>();
        // Zeroing the HP kills the warrior. After one second it must be gone, at most one coin may
        // lie in the scene, and the spot must hold a new warrior with its full 12 HP.
        first.creepHP = 0;
        World.Run(1);
        Assert.True(first == null);
        Assert.True(Host.SceneObjects.Count(g => g.name == "Coin(Clone)") <= 1);
        var second = spot.GetComponentInChildren<AnimatorWarrior>();
        Assert.NotNull(second);
        Assert.Equal(12, second.creepHP);
    }

    [Fact]
    public void Mage_ProvokedByAnAttack_ShowsItsMagicAndHurts_ThenDiesAndRespawns()
    {
        World.Game();
        World.Stand(new Vector3(300, 0, 297));
        var spot = World.Put((GameObject)Resources.Load("GENERATION/Prefabs/CreepSpawnSpots/CreepSpawnSpot2"), new Vector3(300, 0, 300));
        var mage = spot.GetComponentInChildren<AnimatorMage>();
        var magic = mage.transform.GetChild(0).GetChild(0);
        World.Run(1);
        // The player stands 3 units away, yet the mage is not expected to attack until the player
        // strikes first.
        Assert.False(mage.isCanAttack);
        World.Player.GetComponent<TestSoldierAttack>().Attack();
        World.Run(1);
        Assert.True(mage.isCanAttack);
        Assert.True(magic.gameObject.activeSelf);
        var stats = World.Player.GetComponent<PlayerStats>();
        Assert.True(stats.curHealth < 100);
        // The player steps half a unit back before the mage dies. For the next half second the
        // dying mage must neither enter Chase nor lower the player's health.
        World.Player.transform.position += new Vector3(0, 0, -0.5f);
        mage.creepCurHP = 0;
        var health = stats.curHealth;
        Assert.DoesNotContain("Chase", Watch(mage.GetComponentInChildren<Animator>(), 0.5f));
        Assert.Equal(health, stats.curHealth);
        World.Run(0.5f);
        Assert.True(mage == null);
        Assert.NotNull(spot.GetComponentInChildren<AnimatorMage>());
    }

    [Fact]
    public void IdleMageAndPatrollingSheep_PickEachOfTheirPatrolPoints()
    {
        World.Game();
        World.Stand(new Vector3(300, 0, 280));
        var mage = World.Put(Assets.Mage, new Vector3(300, 0, 300)).GetComponentInChildren<Animator>();
        var sheep = World.Put(Assets.Sheep, new Vector3(310, 0, 300)).GetComponentInChildren<Animator>();
        World.Run(0.1f);
        var mageDests = new HashSet<Vector3>();
        var sheepDests = new HashSet<Vector3>();
        for (int i = 0; i < 30; i++)
        {
            // The state callbacks are called by hand thirty times, and each destination goes into
            // a set. Exactly three distinct points for each creep shows that every patrol point
            // gets picked.
            mage.GetBehaviour<IdleMageScript>().OnStateUpdate(mage, default, 0);
            mage.GetBehaviour<IdleMageScript>().OnStateExit(mage, default, 0);
            mageDests.Add(mage.GetBehaviour<PatrolMageScript>()._dest);
            sheep.GetBehaviour<PatrolSheepScript>().OnStateEnter(sheep, default, 0);
            sheep.GetBehaviour<PatrolSheepScript>().OnStateUpdate(sheep, default, 0);
            sheepDests.Add(sheep.GetComponentInParent<NavMeshAgent>().destination);
        }
        Assert.Equal((3, 3), (mageDests.Count, sheepDests.Count));
    }

    [Fact]
    public void Sheep_ProvokedAttacksThenDiesDroppingMeatOnce_AndRespawns()
    {
        World.Game();
        World.Stand(new Vector3(300, 0, 298.5f));
        var spot = World.Put((GameObject)Resources.Load("GENERATION/Prefabs/CreepSpawnSpots/CreepSpawnSpot3"), new Vector3(300, 0, 300));
        var sheep = spot.GetComponentInChildren<AnimatorSheep>();
        var animator = sheep.GetComponentInChildren<Animator>();
        World.Run(0.5f);
        World.Player.GetComponent<TestSoldierAttack>().Attack();
        // The sheep is moved to z 299.5, one unit from the player at z 298.5, so its attack can
        // reach.
        sheep.transform.position = new Vector3(300, 0, 299.5f);
        var states = Watch(animator, 2);
        Assert.Contains("Attack", states);
        var stats = World.Player.GetComponent<PlayerStats>();
        Assert.True(stats.curHealth < 100);
        World.Player.transform.position = sheep.transform.position + new Vector3(0, 0, -2);
        sheep.creepCurHP = 0;
        var health = stats.curHealth;
        Assert.DoesNotContain("Chase", Watch(animator, 0.5f));
        Assert.Equal(health, stats.curHealth);
        World.Run(0.5f);
        Assert.True(sheep == null);
        // Assert.Single counts the meat clones, so a second drop would fail the test.
        Assert.Single(Host.SceneObjects, g => g.name == "Meat(Clone)");
        Assert.NotNull(spot.GetComponentInChildren<AnimatorSheep>());
    }

    [Fact]
    public void Visibility_SwitchesCreepsOffOutOfSight_AndNightHuntersOnAtNight()
    {
        World.Game();
        World.Stand(new Vector3(300, 0, 300));
        // The player stands at (300, 0, 300) looking along +z. The warrior at z 320 is ahead,
        // while the mage, the sheep and the second warrior at z 270 are behind.
        var ahead = World.Put(Assets.Warrior, new Vector3(300, 0, 320));
        var behind = World.Put(Assets.Mage, new Vector3(300, 0, 270));
        var sheep = World.Put(Assets.Sheep, new Vector3(310, 0, 270));
        var left = World.Put(Assets.Warrior, new Vector3(290, 0, 270));
        World.Run(0.5f);
        Assert.True(ahead.GetComponent<AnimatorWarrior>().enabled);
        Assert.False(behind.GetComponent<AnimatorMage>().enabled);
        Assert.False(behind.GetComponent<NavMeshAgent>().enabled);
        Assert.False(sheep.transform.GetChild(0).gameObject.activeSelf);
        // From z 360 the three creeps at z 270 are 90 units behind. At night the mage and warrior
        // are expected to switch on, while the sheep stays off.
        World.Stand(new Vector3(300, 0, 360));
        World.Run(0.5f);
        MySingletonClass.Instance.isNight = true;
        World.Run(0.5f);
        Assert.True(behind.GetComponent<AnimatorMage>().enabled);
        Assert.True(left.GetComponent<AnimatorWarrior>().enabled);
        Assert.False(sheep.GetComponent<AnimatorSheep>().enabled);
    }

    [Fact]
    public void Ghost_Chases_Bites_AndDies_WithItsAnimatorFollowing()
    {
        World.Game();
        // The ghost is already in the loaded scene, and standing at (60, 0, 48) puts the player
        // where it is expected to fly in and bite.
        World.Stand(new Vector3(60, 0, 48));
        var ghost = World.Get<AnimatorGhost>("Ghost");
        var animator = ghost.GetComponent<Animator>();
        var stats = World.Player.GetComponent<PlayerStats>();
        var states = Watch(animator, 4);
        Assert.Equal(new[] { "FlyForward", "BiteAttack" }, states.SkipWhile(s => s != "FlyForward").Take(2));
        Assert.True(stats.curHealth < 100);
        Assert.True(stats.curWarmLevel < 100);
        ghost.currentHeath = 0;
        // Distinct keeps each name in the order it first appears, and TakeLast(1) takes the newest
        // one. For example, [BiteAttack, Die] gives [Die]. The assert therefore requires that the
        // last new state within one second of zeroing health is Die.
        Assert.Equal(new[] { "Die" }, Watch(animator, 1).Distinct().TakeLast(1));
        Assert.Equal(AnimatorGhost.GhostState.Death, ghost._ghostState);
        var health = stats.curHealth;
        World.Run(1);
        // A tolerance of 0.5 allows for drift but not for another bite once the ghost is dead.
        Assert.Equal(health, stats.curHealth, 0.5f);
    }
}
