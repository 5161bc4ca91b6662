/*
 * Builds the animator controllers that Assets gives to the Warrior, Mage, Sheep, Ghost and Chest
 * prefabs. Each controller is a chain of AddState calls, and each call pairs a state name with a
 * test on the Animator. For the creeps and the chest, the call also names the behaviour type the
 * state runs. Most tests come from Build.State, which compares the integer parameter "state" with
 * a single number.
 */
using UnityEngine;
using static Build;

/// <summary>
/// The animator controllers, as the controller assets map "state" (and isDead) to the behaviours:
/// 0 idle, 1 chase, 2 patrol, 3 attack, 5 death, 6 reborn.
/// </summary>
public static class Creeps
{
    /// <summary>
    /// Only the Warrior enters Death on the bool "isDead"; Mage and Sheep use state 5 for Death.
    /// </summary>
    public static RuntimeAnimatorController WarriorController() => new RuntimeAnimatorController()
        .AddState("Reborn", State(6), typeof(RebornWarriorScript))
        .AddState("Death", a => a.GetBool("isDead"), typeof(DeathWarriorScript))
        .AddState("Idle", State(0), typeof(IdleWarriorScript))
        .AddState("Chase", State(1), typeof(WarriorWalkToPlayer))
        .AddState("Patrol", State(2), typeof(PatrolWarriorScript))
        .AddState("Attack", State(3), typeof(WarriorAttackScript));

    /// <summary>
    /// The Mage uses the same numbers as the Sheep: 6 reborn, 5 death, 0 idle, 1 chase, 2 patrol
    /// and 3 attack.
    /// </summary>
    public static RuntimeAnimatorController MageController() => new RuntimeAnimatorController()
        .AddState("Reborn", State(6), typeof(RebornMageScript))
        .AddState("Death", State(5), typeof(DeathMageScript))
        .AddState("Idle", State(0), typeof(IdleMageScript))
        .AddState("Chase", State(1), typeof(MageWalkToPlayer))
        .AddState("Patrol", State(2), typeof(PatrolMageScript))
        .AddState("Attack", State(3), typeof(MageAttackScript));

    public static RuntimeAnimatorController SheepController() => new RuntimeAnimatorController()
        .AddState("Reborn", State(6), typeof(RebornSheepScript))
        .AddState("Death", State(5), typeof(DeathSheepScript))
        .AddState("Idle", State(0), typeof(IdleSheepScript))
        .AddState("Chase", State(1), typeof(SheepWalkToPlayer))
        .AddState("Patrol", State(2), typeof(PatrolSheepScript))
        .AddState("Attack", State(3), typeof(SheepAttackScript));

    /// <summary>
    /// Has only idle at 0 and walk at 1, each bound to its V2 mage behaviour.
    /// </summary>
    public static RuntimeAnimatorController MageV2Controller() => new RuntimeAnimatorController()
        .AddState("Idle", State(0), typeof(IdleMageScriptV2))
        .AddState("Walk", State(1), typeof(MageWalkToPlayerV2));

    /// <summary>
    /// The Ghost states test bools whose names contain spaces, and Idle has neither a condition nor
    /// a behaviour.
    /// </summary>
    public static RuntimeAnimatorController GhostController() => new RuntimeAnimatorController()
        .AddState("Die", a => a.GetBool("Die"))
        .AddState("BiteAttack", a => a.GetBool("Bite Attack"))
        .AddState("FlyForward", a => a.GetBool("Fly Forward"))
        .AddState("Idle", null);

    /// <summary>Closed until the player comes; the open state restocks a bottle each time the
    /// respawn timer sets "state" again.</summary>
    public static RuntimeAnimatorController ChestController() => new RuntimeAnimatorController()
        .AddState("Closed", State(0), typeof(OpenChest))
        .AddState("Open", a => a.GetInteger("state") >= 1, typeof(RespawnBottleChest)).ReenterOn("state");
}
