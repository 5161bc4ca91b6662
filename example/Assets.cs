/*
 * Builds blank placeholder objects and hands each to Host.AddResource under the Resources path a
 * game script loads it by, all inside the scope that Host.Assets() opens. Register runs the item
 * loop first, because Item reads prefabs back through Resources.Load, and the creeps, the chest,
 * the trees and the rocks take their drop prefabs from it. Creep builds the body that Warrior,
 * Mage and Sheep share. RegisterWorld builds the generation prefabs after those three, since its
 * spawn spots point at them and copy them. The static prefab fields stay null until Register has
 * run, and GameScene reads them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Placeholder assets, registered under every Resources path the scripts load: blank meshes,
/// sprites and clips standing in for the game's art, and the prefabs the scenes use.
/// </summary>
public static class Assets
{
    /// <summary>
    /// The array index is the item id, and index 0 is skipped, so "Axe" gets id 1 and "PickAxe"
    /// gets id 15.
    /// </summary>
    public static readonly string[] ItemNames = { "", "Axe", "HPBottle", "Meat", "Torch", "Coin", "Stick", "Log", "Board", "WorkTable", "BonFire", "Stone", "StoneBlock", "StoneWall", "Crystal", "PickAxe" };
    /// <summary>
    /// Names in this list get a generation prefab path as well as their Items path.
    /// </summary>
    static readonly string[] Placeable = { "WorkTable", "BonFire", "StoneBlock", "StoneWall" };

    /// <summary>
    /// These fields stay null until Register assigns them; GameScene reads GroundBlock, Slot, Chest
    /// and Ghost.
    /// </summary>
    public static GameObject Warrior, Mage, Sheep, Ghost, GroundBlock, Slot, Chest;

    /// <summary>
    /// Reads back through Resources, so it finds only what RegisterItem has already added under
    /// "Items/".
    /// </summary>
    public static GameObject Item(string name) => (GameObject)Resources.Load("Items/" + name);

    public static void Register()
    {
        using (Host.Assets())
        {
            // Starts at 1 to skip the empty name at index 0; it must run before every Item call
            // below.
            for (int id = 1; id < ItemNames.Length; id++) RegisterItem(id, ItemNames[id]);
            Slot = Obj("Slot");
            // This is the slot prefab that GameScene hands to InventoryDB as slotPrefab.
            Slot.AddComponent<Image>(); Slot.AddComponent<Button>(); Slot.AddComponent<SlotRefenceDB>();
            GroundBlock = Obj("GroundBlock");
            // The bounds are centred 0.1 below the origin with a height of 0.2, so they span y
            // from -0.2 to 0 and the block's top lies level with its origin.
            GroundBlock.AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.down * 0.1f, new Vector3(10, 0.2f, 10)) };
            GroundBlock.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            // Each creep gets its behaviour component in the brain callback and its visibility
            // component after that; the Warrior drops a Coin and has a respawn delay of 5.
            Warrior = Creep("Warrior", Creeps.WarriorController(), go => go.Add<AnimatorWarrior>(w =>
            {
                w.tagTarget = "Player"; w.reactionDistance = 6; w.attackDistance = 2; w.attackPower = 20; w.creepMaxHP = 12; w.isCanAttack = true;
                w.isNightHunter = true; w.prefabInit = Item("Coin"); w.delayRespawn = 5; w.attackSound = Clip("WarriorAttack"); w.patrolSound = Clip("WarriorStep");
            }), go => go.AddComponent<WarriorVisiblity>());
            Mage = Creep("Mage", Creeps.MageController(), go => go.Add<AnimatorMage>(m =>
            {
                m.tagTarget = "Player"; m.reactionDistance = 6; m.attackDistance = 3; m.creepMaxHP = 12; m.creepDamage = 10; m.isNightHunter = true;
                m.prefabInit = Item("Coin"); m.attackSound = Clip("MageAttack"); m.patrolSound = Clip("MageStep");
            }), go => go.AddComponent<MageVisibility>());
            // GetChild(0) is the "Model" child that Creep adds, the only child at this point. The
            // magic effect hangs under it, starts inactive and is handed to turnOnOffMagic on that
            // same child.
            var magic = Obj("Magic", Mage.transform.GetChild(0).gameObject);
            magic.SetActive(false);
            Mage.transform.GetChild(0).gameObject.Add<turnOnOffMagic>(t => t.magicEffect = magic);
            // Only the Sheep also gets a CharacterController, which is added in its visibility
            // callback.
            Sheep = Creep("Sheep", Creeps.SheepController(), go => go.Add<AnimatorSheep>(s =>
            {
                s.tagTarget = "Player"; s.reactionDistance = 6; s.attackDistance = 1.5f; s.creepMaxHP = 8; s.creepDamage = 30;
                s.prefabInit = Item("Meat"); s.attackSound = Clip("SheepAttack"); s.patrolSound = Clip("SheepBleat");
            }), go => { go.AddComponent<CharacterController>(); go.AddComponent<SheepVisibility>(); });
            // The Ghost is built by hand rather than through Creep: its animator sits on the root,
            // it has no trigger sphere and no AudioSource, and its TypeHolder reads "Ghost"
            // instead of "Creep".
            Ghost = Obj("Ghost").Model(new Vector3(1, 2, 1));
            Ghost.Box(new Vector3(1, 2, 1));
            Ghost.Add<TypeHolder>(t => t.nameObject = "Ghost");
            Ghost.AddComponent<NavMeshAgent>();
            Animator(Ghost, Creeps.GhostController());
            Ghost.Add<AnimatorGhost>(g => { g.damageScore = 10; g.maxHeath = 12; g.attackDistance = 2; g.reactionDistance = 15; });
            Chest = Obj("Chest").Model(Vector3.one);
            // The trigger box, 3 by 2 by 3, reaches past the 1-unit model on every side.
            Chest.Box(new Vector3(3, 2, 3), true);
            Animator(Chest, Creeps.ChestController());
            Chest.Add<AnimatorChest>(c => { c.prefabBottle = Item("HPBottle"); c.delayRespawn = 20; });
            // Must come after the creeps, because RegisterWorld's spawn spots reference Warrior,
            // Mage and Sheep and instantiate them.
            RegisterWorld();
            var location = Obj("Location");
            Obj("Hill", location, new Vector3(10, 0, 10)).Model(new Vector3(8, 3, 8)).Box(new Vector3(8, 3, 8));
            // The hill sits at (10, 0, 10) inside this container, and the whole container is
            // registered under "location".
            Host.AddResource("location", location);
        }
    }

    /// <summary>
    /// Each item is registered twice: as an icon sprite under "Icons/" and as a half-unit model
    /// under "Items/". Only Axe and PickAxe get damage 10, and every item except PickAxe is typed
    /// wood, so "Meat" ends up with damage 0 and type wood.
    /// </summary>
    static void RegisterItem(int id, string name)
    {
        Host.AddResource("Icons/" + name, Icon(name));
        var item = Obj(name).Model(Vector3.one * 0.5f);
        item.Add<DB_Item>(d =>
        {
            d.id = id; d.nameRes = name;
            d.damageScores = name == "Axe" || name == "PickAxe" ? 10 : 0;
            d._typeOfDamage = name == "PickAxe" ? DB_Item.TypeOfDamage.rock : DB_Item.TypeOfDamage.wood;
        });
        item.AddComponent<RotateItem>();
        // A placeable such as "BonFire" also gets a full-size model child. The same object is then
        // added a second time as "GENERATION/Prefabs/BonFires/BonFire1".
        if (Placeable.Contains(name))
        {
            item.Add<TypeHolder>(t => { t.nameObject = name; t.Serial = 1; });
            Obj(name + "Model", item).Model(Vector3.one);
            Host.AddResource("GENERATION/Prefabs/" + name + "s/" + name + "1", item);
        }
        Host.AddResource("Items/" + name, item);
    }

    /// <summary>
    /// Builds the common creep body: a 1 by 2 by 1 model with a solid box, a trigger sphere of
    /// radius 3, TypeHolder "Creep", a NavMeshAgent, an AudioSource and the animator on a child
    /// "Model". The two callbacks then add the parts for each kind, brain first.
    /// </summary>
    static GameObject Creep(string name, RuntimeAnimatorController controller, System.Action<GameObject> brain, System.Action<GameObject> visibility)
    {
        var go = Obj(name).Model(new Vector3(1, 2, 1));
        go.Box(new Vector3(1, 2, 1));
        go.Sphere(3);
        go.Add<TypeHolder>(t => t.nameObject = "Creep");
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<AudioSource>();
        Animator(Obj("Model", go), controller);
        brain(go);
        visibility(go);
        return go;
    }

    /// <summary>Generation_v2's folders: GENERATION/Prefabs/&lt;Folder&gt;s/&lt;Folder&gt;&lt;n&gt;.</summary>
    static void RegisterWorld()
    {
        // Tags the prefab with its folder and serial and registers it; folder "Tree" with n 3
        // gives "GENERATION/Prefabs/Trees/Tree3".
        void Put(string folder, int n, GameObject go)
        {
            go.Add<TypeHolder>(t => { t.nameObject = folder; t.Serial = n; });
            Host.AddResource("GENERATION/Prefabs/" + folder + "s/" + folder + n, go);
        }
        // Gives the object a model and a solid box of the same size, both standing on the origin.
        GameObject Solid(string name, Vector3 size) { var go = Obj(name).Model(size); go.Box(size); return go; }

        Put("Labyrint", 1, Solid("Labyrint1", new Vector3(40, 5, 40)));
        // Builds four trees. Each has a TreesScript root with 20 HP that drops Logs, and a trunk
        // child carrying a NavMeshObstacle.
        for (int n = 1; n <= 4; n++)
        {
            var tree = Obj("Tree" + n);
            tree.Add<TreesScript>(t => { t.curHP = 20; t.dropPrefab = Item("Log"); });
            tree.AddComponent<TreesVisibility>();
            var trunk = Obj("Trunk", tree).Model(new Vector3(1, 6, 1));
            trunk.Box(new Vector3(1, 6, 1));
            trunk.AddComponent<NavMeshObstacle>();
            Put("Tree", n, tree);
        }
        // The bush is registered twice: as Bush1 in the "Bushs" folder and as Plants/Plant1.
        // Together with the loop below, the Plant folder holds Plant1 through Plant5.
        var bush = Solid("Plant1", new Vector3(1, 1, 1));
        bush.Add<TreesScript>(t => { t.curHP = 8; t.dropPrefab = Item("Stick"); });
        Put("Bush", 1, bush);
        Host.AddResource("GENERATION/Prefabs/Plants/Plant1", bush);
        for (int n = 2; n <= 5; n++) Put("Plant", n, Obj("Plant" + n).Model(new Vector3(0.5f, 0.5f, 0.5f)));
        // The crystal root carries a trigger sphere of radius 6; the gem child has its own trigger
        // of 0.5, the sound source and CrystalScript.
        var crystal = Obj("Crystal1");
        crystal.Sphere(6);
        crystal.AddComponent<CrystalVisibility>();
        var gem = Obj("Gem", crystal).Model(Vector3.one * 0.5f);
        gem.Sphere(0.5f);
        gem.AddComponent<AudioSource>();
        gem.Add<CrystalScript>(c => { c.y_axis = 90; c.takeCrystalSound = Clip("TakeCrystal"); });
        Put("Crystal", 1, crystal);
        Put("Village", 1, Solid("Village1", new Vector3(20, 4, 20)));
        Put("House", 1, Solid("House1", new Vector3(8, 4, 8)));
        for (int n = 1; n <= 4; n++) Put("Rock", n, Solid("Rock" + n, new Vector3(6, 4, 6)));
        Put("Cave", 1, Solid("Cave1", new Vector3(10, 6, 10)));
        // The spawn carries the PlayerSpawn tag. The NPC and the look target both sit 6 units
        // along local z, and the NPC has a 4 by 3 by 4 trigger.
        var spawn = Obj("Spawn1", tag: "PlayerSpawn");
        var npc = Obj("StartNPC", spawn, new Vector3(0, 0, 6), "StartNPC").Model(new Vector3(1, 2, 1));
        npc.Box(new Vector3(4, 3, 4), true);
        Obj("SpawnLookTarget", spawn, new Vector3(0, 0, 6), "SpawnLookTarget");
        Put("Spawn", 1, spawn);
        for (int n = 1; n <= 4; n++)
        {
            var spot = Obj("CreepSpawnSpot" + n);
            spot.Add<SpawnSpotScript>(s => { s.warriorPrefab = Warrior; s.magePrefab = Mage; s.sheepPrefab = Sheep; });
            // Spot 2 holds a Mage, spot 3 a Sheep, and spots 1 and 4 a Warrior. The copy loses its
            // "(Clone)" suffix and keeps its local placement under the spot.
            var creep = Object.Instantiate(n == 2 ? Mage : n == 3 ? Sheep : Warrior);
            creep.name = creep.name.Replace("(Clone)", "");
            creep.transform.SetParent(spot.transform, false);
            Put("CreepSpawnSpot", n, spot);
        }
        Put("Tower", 1, Solid("Tower1", new Vector3(4, 10, 4)));
        var altar = Obj("Altar1");
        Obj("AltarStone", altar).Model(Vector3.one * 2).AddComponent<altarScript>();
        Put("Altar", 1, altar);
        var rock = Obj("littleRock1");
        // Little rocks start at 10 HP and drop Stone.
        rock.Add<RockScript>(r => { r.curHP = 10; r.dropPrefab = Item("Stone"); });
        Obj("Stone", rock).Model(Vector3.one).Box(Vector3.one);
        Put("littleRock", 1, rock);
    }
}
