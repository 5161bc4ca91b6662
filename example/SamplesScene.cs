/*
 * Builds the Samples scene in code: one static Build call creates each object with the Build
 * helpers, adds its components and sets their fields in initializer lambdas. Later steps reuse
 * objects made earlier, so the order matters: the camera's transform goes to RotateCamera, the
 * player goes to the day cycle, and the sheep's clips must exist before its AI reads them.
 * CameraRig subclasses the standard assets' rig only to make its pivot readable.
 */
using CnControls;
using CustomJoystick;
using Examples.Scenes.TouchpadCamera;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Copy._2D;
using static Build;

/// <summary>A camera rig as the standard assets' rigs derive from PivotBasedCameraRig.</summary>
public class CameraRig : PivotBasedCameraRig
{
    /// <summary>
    /// Gives read-only access to the pivot transform that the base rig keeps in its inherited
    /// m_Pivot field.
    /// </summary>
    public Transform Pivot => m_Pivot;
}

/// <summary>
/// The "Samples" scene: the components the game scene does not hold (the older AI, the older
/// generator, the touch controls and the standard assets' samples).
/// </summary>
public static class SamplesScene
{
    public static void Build()
    {
        Obj("GameState").AddComponent<MySingletonClass>();
        Obj("EventSystem").AddComponent<EventSystem>();
        var player = Obj("Player", null, new Vector3(0, 0, 0), "Player");
        player.Box(new Vector3(1, 2, 1));
        var camera = Obj("Main Camera", null, new Vector3(0, 10, -10), "MainCamera");
        // Tilts the camera 30 degrees down, so from 10 units up and 10 back it looks at the
        // ground.
        camera.transform.eulerAngles = new Vector3(30, 0, 0);
        camera.AddComponent<Camera>();
        Obj("Ground", null, new Vector3(0, -1, 0)).Box(new Vector3(200, 1, 200));
        Obj("DayNightController").AddComponent<DayNightController>();

        // the day cycle, short: night from 3 s to 13 s of each 20 s day
        DayCycle(Obj("DayCycle"), player, 20);

        // the older AI: a sheep on legacy animation, with its sounds
        var sheep = Obj("OldSheep", null, new Vector3(20, 0, 0));
        var anim = Obj("Model", sheep).AddComponent<Animation>();
        // AddClip names each clip, and the Animation indexer used below finds states by that name;
        // a name not added here gives null, and reading its clip would then throw.
        foreach (var clip in new[] { "Idle", "Walk", "Attack", "Death", "Jump", "Landing" }) anim.AddClip(Anim(clip), clip);
        sheep.AddComponent<NavMeshAgent>();
        sheep.AddComponent<AudioSource>();
        // Ten hit points instead of the DamageType default of 100.
        sheep.Add<DamageType>(d => d.creepCurHP = 10);
        var points = new[] { Obj("PointA", null, new Vector3(30, 0, 0)), Obj("PointB", null, new Vector3(30, 0, 10)) };
        sheep.Add<AINAVMESH>(a =>
        {
            a.TagAttack = "Player"; a.attackDistance = 2; a.normalReactionDistance = 8; a.isCanAttack = true; a.nightHunter = true;
            a.a_Idle = anim["Idle"].clip; a.a_Walk = anim["Walk"].clip; a.a_Attack = anim["Attack"].clip; a.a_Death = anim["Death"].clip;
            a.a_JumpDragon = anim["Jump"].clip; a.a_LandingDragon = anim["Landing"].clip; a.points = points;
        });
        sheep.Add<PlaySheepSounds>(p => { p.sheepAttackSound = Clip("SheepAttack", 0.5f); p.sheepIdleSound = Clip("SheepIdle", 1); p.delay = 2; });

        var mage = Obj("MageV2", null, new Vector3(-20, 0, 0));
        var mageNav = mage.AddComponent<NavMeshAgent>();
        var mageAnimator = Animator(Obj("Model", mage), Creeps.MageV2Controller());
        mage.Add<AnimatorMageV2>(m => { m._nav = mageNav; m._animator = mageAnimator; m.reactionDistance = 8; m.enemyTag = "Player"; });

        var guard = Obj("Guard", null, new Vector3(0, 0, 20));
        guard.AddComponent<NavMeshAgent>();
        guard.Add<Patrol>(p => p.points = new[] { Obj("GuardPostA", null, new Vector3(0, 0, 30)).transform, Obj("GuardPostB", null, new Vector3(10, 0, 30)).transform });
        var walker = Obj("Walker", null, new Vector3(0, 0, -20));
        walker.AddComponent<NavMeshAgent>();
        Obj("Model", walker).AddComponent<Animation>();
        walker.Add<navScript>(n => n.target = Obj("WalkerGoal", null, new Vector3(10, 0, -20)));

        // the older generator
        Obj("OldGenerator").Add<GenerationScript>(g =>
        {
            // Loads one prefab per list; for example, Of("Plant", 2) reads
            // GENERATION/Prefabs/Plants/Plant2. A missing resource leaves a null element rather
            // than throwing.
            GameObject[] Of(string folder, int n) => new[] { (GameObject)Resources.Load("GENERATION/Prefabs/" + folder + "s/" + folder + n) };
            g.Labyrints = Of("Labyrint", 1); g.Trees = Of("Tree", 1); g.Cryslals = Of("Crystal", 1); g.Plants = Of("Plant", 2);
            g.Vilages = Of("Village", 1); g.Houses = Of("House", 1); g.Rocks = Of("Rock", 1); g.Caves = Of("Cave", 1);
            g.Borders = Of("Rock", 2); g.Spawns = Of("Spawn", 1);
            g.terrainData = new TerrainData();
            g.maxTrees = 20; g.maxCryslals = 3; g.maxPlants = 10; g.maxRocks = 3; g.radiusBorders = 250;
        });

        // touch controls
        var canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        var dpad = Obj("Dpad", canvas).AddComponent<Dpad>();
        // Makes one D-pad arm as a child of the Dpad: a RectTransform at a screen position, plus a
        // DpadAxis that drives the named virtual axis with the given sign.
        DpadAxis Axis(string name, string axis, float multiplier, Vector3 at)
        {
            var go = Obj(name, dpad.gameObject);
            // Added before the DpadAxis, whose Awake fetches the RectTransform.
            go.AddComponent<RectTransform>().position = at;
            return go.Add<DpadAxis>(d => { d.AxisName = axis; d.AxisMultiplier = multiplier; });
        }
        // The arms lie 100 units around (100, 100). Left and Right share Horizontal with
        // multipliers -1 and 1: pressing Left sets its axis to -1, and
        // CnInputManager.GetAxis("Horizontal") returns the first registered axis of that name that
        // is non-zero, which gives -1.
        dpad.DpadAxis = new[]
        {
            Axis("Right", "Horizontal", 1, new Vector3(200, 100, 0)), Axis("Left", "Horizontal", -1, new Vector3(0, 100, 0)),
            Axis("Up", "Vertical", 1, new Vector3(100, 200, 0)), Axis("Down", "Vertical", -1, new Vector3(100, 0, 0)),
        };
        Obj("InputHelper", canvas).AddComponent<BaseInputHelper>();
        Obj("FourWay", null, new Vector3(-10, 0, -10)).AddComponent<FourWayController>();
        var third = Obj("ThirdPerson", null, new Vector3(10, 1, -10));
        third.AddComponent<ThidPersonExampleController>();
        Obj("CameraOrigin", null, new Vector3(0, 0, 0)).gameObject.AddComponent<RotateCamera>().OriginTransform = camera.transform;
        var platformer = Obj("Platformer", null, new Vector3(0, 50, 0), "Player");
        platformer.Add<BoxCollider2D>(b => b.size = Vector2.one);
        platformer.AddComponent<Platformer2DUserControl>();
        Obj("Restarter", null, new Vector3(30, 50, 0)).Add<BoxCollider2D>(b => { b.isTrigger = true; b.size = new Vector2(2, 2); }).gameObject.AddComponent<Restarter>();
        var rig = Obj("CameraRig", null, new Vector3(0, 5, -20));
        // Rig, Pivot and RigCamera are nested in that order before the CameraRig component is
        // added, because the standard assets' rig takes its camera from its children and its pivot
        // as that camera's parent.
        Obj("RigCamera", Obj("Pivot", rig), new Vector3(0, 0, -3)).AddComponent<Camera>();
        rig.AddComponent<CameraRig>();
        Obj("Rain").AddComponent<TestControlRainScript>();
        // The AIRig resolves this type name with Type.GetType on its first Update. Its result
        // field starts at RUNNING, the enum's first value, so the action runs from the first frame
        // until it returns SUCCESS or FAILURE.
        Obj("RainAI").Add<RAIN.Core.AIRig>(r => r.actionName = nameof(RainCustomAction));
    }
}
