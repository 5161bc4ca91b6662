/*
 * Creates the whole game scene in code. It builds the global state and event objects, the player
 * with its camera and hand-held boxes, and a canvas with bars, texts and mostly hidden panels.
 * Next comes the SystemsCore object, which carries most systems, then the player's own components,
 * the button listeners and the fixed world objects. Build.Add fills each component's fields right
 * after AddComponent, so any object a field refers to must already exist; AltarUI.player is the
 * one link filled later. Assets.Register has to have run first, because this code reads its prefab
 * fields and the Crystal1 resource.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnitySampleAssets.Characters.FirstPerson;
using static Build;

/// <summary>
/// The game scene (level 1) as the game's scene holds it: the player, SystemsCore, the UI and the
/// world's fixed objects, with the inspector values the scripts need.
/// </summary>
public static class GameScene
{
    /// <summary>Whether SimpleBarkSenderSystem mails its launch report (its isTest unset).</summary>
    public static bool LaunchReport = true;

    /// <summary>
    /// Program.Start registers this as scene 1, "Game", and Host runs it when that scene loads.
    /// </summary>
    public static void Build()
    {
        // GameState and EventSystem are separate root objects created before everything else.
        Obj("GameState").AddComponent<MySingletonClass>();
        Obj("EventSystem").AddComponent<EventSystem>();

        // ---- the player, with the main camera, the weapon and torch boxes and the pointer
        var player = Obj("Player", tag: "Player");
        // A solid 1 by 2 by 1 box, centred one unit up so it stands on the player's origin.
        player.Box(new Vector3(1, 2, 1));
        // Sits at eye height, 1.6 above the player's origin; as a child of the player it moves
        // with it.
        var camera = Obj("Main Camera", player, new Vector3(0, 1.6f, 0), "MainCamera");
        camera.AddComponent<Camera>();
        // The weapon box sits to the right and the torch box to the left, both 0.3 below and 0.6
        // ahead of the camera; only the weapon box gets InitWeapon.
        var weaponBox = Obj("WeaponBox", camera, new Vector3(0.4f, -0.3f, 0.6f));
        weaponBox.AddComponent<InitWeapon>();
        var torchBox = Obj("TorchBox", camera, new Vector3(-0.4f, -0.3f, 0.6f));
        var pointer = Obj("Pointer", player).AddComponent<PointerScript>();
        var line = Obj("Line", pointer.gameObject);
        line.AddComponent<LineRenderer>();
        // The pointer's line renderer exists from the start but stays hidden.
        line.SetActive(false);

        // ---- the UI
        var canvas = Obj("Canvas");
        // The canvas also carries TestScaleUI next to its scaler.
        canvas.AddComponent<Canvas>(); canvas.AddComponent<CanvasScaler>(); canvas.AddComponent<TestScaleUI>();
        var mainUI = Obj("MainUI", canvas);
        // These bars and texts are handed to PlayerStats and PlayerEquipSystemBark further down.
        var hp = Image("HPBar", mainUI); var eat = Image("EatBar", mainUI); var warm = Image("WarmBar", mainUI);
        var gold = Text("GoldText", mainUI); var crystals = Text("CrystalText", mainUI); var day = Text("DayText", mainUI);
        var weaponDurability = Image("WeaponDurability", mainUI); var torchDurability = Image("TorchDurability", mainUI);
        // Panels sit under the canvas and start hidden unless active is passed; only TutorialText,
        // BlockScreen and InfoPanel start shown.
        GameObject Panel(string name, bool active = false) { var p = Obj(name, canvas); p.SetActive(active); return p; }
        var inventoryPanel = Panel("InventoryPanel"); var shopPanel = Panel("ShopPanel"); var shopWarning = Panel("ShopWarning");
        var weaponWarning = Panel("WeaponWarning"); var gameOver = Panel("GameOverPanel"); var saveUI = Panel("SaveUI");
        var dialogUI = Panel("DialogUI"); var dialogText = Text("DialogText", dialogUI);
        var altarPanel = Panel("AltarPanel"); var altarText = Text("AltarCrystalText", altarPanel);
        var tutorialPanel = Panel("TutorialPanel"); tutorialPanel.AddComponent<Image>();
        var tutorialText = Panel("TutorialText", true); var placePanel = Panel("PlaceItemPanel");
        // The block screen starts shown and carries BlockOnStart; SettingCoreBark also gets it as
        // BlockScreenPanel.
        var pauseMenu = Panel("PauseMenu"); var blockScreen = Panel("BlockScreen", true); blockScreen.AddComponent<BlockOnStart>();
        var infoPanel = Panel("InfoPanel", true);
        // The InfoButton's OpenDialogBox opens InfoPanel, which starts shown.
        Obj("InfoButton", mainUI).Add<OpenDialogBox>(o => o.dialogBoxPanel = infoPanel);
        var blur = Image("Blur", canvas);
        // The blur image is a sibling under the canvas and is handed to blurController by
        // reference.
        Obj("BlurEffect", canvas).Add<blurController>(b => b.blurImage = blur);

        // ---- SystemsCore
        var core = Obj("SystemsCore");
        var music = core.AddComponent<AudioSource>();
        // GroundBlock is the prefab built in Assets.Register; the radius is 10 blocks.
        var ground = core.Add<GroundGeneration>(g => { g.GroundBlocks = Assets.GroundBlock; g.radiusBlocks = 10; });
        // DayCycle adds DayCounterScript and SunController to the core with a day length of 600
        // and the day text. It returns the sky sphere, which also gets a ScrollBehaviour.
        var sky = DayCycle(core, player, 600, day);
        sky.AddComponent<ScrollBehaviour>();
        core.Add<Generation_v2>(g =>
        {
            g.mainUI = mainUI;
            g._terrainSize = new Vector3(200, 100, 200);
            // The four lists are parallel, with one entry per folder and 13 entries each. For
            // example, entry 1 pairs "Tree" with 4, radius 3 and a maximum of 30. Each count
            // matches the prefabs that RegisterWorld adds for that folder.
            g.listOfFolders = new[] { "Labyrint", "Tree", "Plant", "Crystal", "Village", "House", "Rock", "Cave", "Spawn", "CreepSpawnSpot", "Tower", "Altar", "littleRock" };
            g.listOfItemsnumbers = new[] { 1, 4, 5, 1, 1, 1, 4, 1, 1, 4, 1, 1, 1 };
            g.listOfRadiuses = new float[] { 25, 3, 1, 4, 14, 7, 5, 8, 10, 9, 4, 3, 1 };
            g.listOfmaxNum = new[] { 1, 30, 10, 6, 1, 2, 4, 1, 1, 4, 1, 1, 10 };
        });
        // This SaveAndLoad is the ganerationCore given to both SystemPlaceItemBark and PlaceItem
        // below.
        var saveAndLoad = core.Add<SaveAndLoad>(s => s.isDestroyOnSave = false);
        core.Add<SavePlayerPosition>(s => s.CurrentPlayer = player);
        var saveController = core.Add<SaveController>(s => s.saveUI = saveUI);
        // The clips are silent, and Build.Clip sizes them at 44100 samples a second, so 120
        // seconds of GameMusic is 5,292,000 samples.
        var sound = core.Add<SoundSystem>(s =>
        {
            s.playerAttack = Clip("PlayerAttack", 0.5f); s.buttonClickSound = Clip("Click", 0.2f); s.openInventorySound = Clip("Inventory");
            s.takeItemSound = Clip("TakeItem"); s.takeCoinSound = Clip("TakeCoin"); s.gameOverSound = Clip("GameOver", 3);
            s.caveSound = Clip("Cave", 20); s.gameMusic = Clip("GameMusic", 120); s.nightMusic = Clip("NightMusic", 120);
            s.menuMusic = Clip("MenuMusic", 120); s.openChestSound = Clip("OpenChest");
        });
        var attackButton = Button("AttackButton", mainUI);
        var shopButton = Button("ShopButton", mainUI);
        // The shop button starts non-interactable.
        shopButton.interactable = false;
        var inventoryButton = Button("InventoryButton", mainUI);
        var weaponSlot = Button("WeaponSlot", mainUI); var torchSlot = Button("TorchSlot", mainUI);
        core.Add<TutorialSystem>(t =>
        {
            t.inventoryTutorialPanel = tutorialPanel; t.tutorialText = tutorialText;
            t.sprites = new[] { Icon("Tutorial0"), Icon("Tutorial1"), Icon("Tutorial2"), Icon("Tutorial3"), Icon("Tutorial4") };
        });
        // The shop button is passed both on its own and inside panelButtons.
        core.Add<LockUnlockPanelBark>(l => { l.attackButton = attackButton; l.shopButton = shopButton; l.panelButtons = new[] { inventoryButton, shopButton }; });
        core.Add<SystemPlaceItemBark>(s => { s.systemPlaceItemPanel = placePanel; s.ganerationCore = saveAndLoad; });
        core.Add<PlaceItem>(p => p.ganerationCore = saveAndLoad);
        var shop = core.Add<ShopCoreBark>(s => { s.shopPanel = shopPanel; s.warningDialogBox = shopWarning; });
        var pause = core.Add<PauseScriptBark>(p => p.pauseMenuPanel = pauseMenu);
        // Effects is a separate root object. Its AudioSource is the only sound source given to the
        // settings, just as the core's AudioSource is the only music source.
        var effects = Obj("Effects").AddComponent<AudioSource>();
        var settings = core.AddComponent<SettingCoreBark>();
        settings.Sky = sky; settings.groundController = ground; settings.mainCamera = camera.GetComponent<Camera>();
        settings.musicAS = new[] { music }; settings.soundAS = new[] { effects };
        // Build.Slider sets wholeNumbers, so music and sound, both ranged 0 to 1, can only take 0
        // or 1 and start at 1. Each listener ignores the new value and calls the matching settings
        // method.
        settings.musicSlider = Slider("MusicSlider", pauseMenu, 0, 1, v => settings.onMusicStateChanged(), 1);
        settings.soundSlider = Slider("SoundSlider", pauseMenu, 0, 1, v => settings.onSoundStateChanged(), 1);
        settings.graphicsSlider = Slider("GraphicsSlider", pauseMenu, 1, 3, v => settings.onGraphicsStateChanged());
        settings.sensSlider = Slider("SensSlider", pauseMenu, 0, 1, v => settings.onSensChanged());
        // Sensitivity is switched back to fractional values after the helper turned on whole
        // numbers.
        settings.sensSlider.wholeNumbers = false;
        settings.languageTG = Obj("LanguageGroup", pauseMenu).AddComponent<ToggleGroup>();
        settings.BlockScreenPanel = blockScreen;
        // The toggle's Image is added to the same object after OnOffMusic.
        Obj("MusicToggle", pauseMenu).Add<OnOffMusic>(o => { o._as = new[] { music }; o.musicOn = Icon("MusicOn"); o.musicOff = Icon("MusicOff"); }).gameObject.AddComponent<Image>();
        var languageText = Text("LanguageText", pauseMenu);
        languageText.gameObject.Add<ResourceLanguageBark>(r => { r.rusText = "Язык: русский"; r.engText = "Language: English"; });
        Obj("Quality").AddComponent<SetQualityGraphics>();
        // A fixed altar at (20, 0, 30) whose stone has a solid 2-unit box; AltarUI gets this stone
        // as its current altar.
        var altar = Obj("Altar", null, new Vector3(20, 0, 30));
        var altarStone = Obj("AltarStone", altar).Model(Vector3.one * 2);
        altarStone.AddComponent<altarScript>();
        altarStone.Box(Vector3.one * 2);
        core.Add<AltarUI>(a => { a.currentAltar = altarStone; a.CrystalText = altarText; });
        // With LaunchReport left at true, isTest ends up false.
        core.Add<SimpleBarkSenderSystem>(s => s.isTest = !LaunchReport);

        // ---- the player's components
        var stats = player.Add<PlayerStats>(p =>
        {
            p.hpImage = hp; p.eatImage = eat; p.warmImage = warm; p.goldBarText = gold; p.crystalBarText = crystals; p.gameOverPanel = gameOver;
            // The starting values are health 100, food 300 and warmth 100, with rates of 1 per
            // second for health and food.
            p.curHealth = 100; p.curEat = 300; p.curWarmLevel = 100; p.decreasePerSecondHp = 1; p.decreasePerSecondEat = 1;
        });
        // AltarUI was added before PlayerStats existed, so its player is set here.
        core.GetComponent<AltarUI>().player = stats;
        var equip = player.Add<PlayerEquipSystemBark>(e =>
        {
            e.weaponDurability = weaponDurability; e.torchDurability = torchDurability; e.warningWeaponEquipedDialogBoxPanel = weaponWarning;
            e.buttonAttack = attackButton; e.weaponSlotButton = weaponSlot; e.torchSlotButton = torchSlot;
            // The weapon and torch boxes are the camera children created at the top.
            e.weaponBox = weaponBox; e.torchBox = torchBox; e.tempDurability = 300;
        });
        // The PlayerAttack's sound system is the SoundSystem component created on the core.
        var attack = player.Add<PlayerAttack>(p => { p.soundSystem = sound; p.userColor = Color.red; });
        var inventory = player.Add<InventoryDB>(i => { i.SystemsCore = core; i.inventoryPanel = inventoryPanel; i.slotPrefab = Assets.Slot; });
        player.Add<QuestSystem>(q => { q.dialogText = dialogText; q.mainUI = mainUI; q.dialogUI = dialogUI; q.AltarUI = altarPanel; q.pointer = pointer; });
        player.AddComponent<TestSoldierAttack>();
        player.Add<ModifyFirstPersonController>(m => m.cameraTransform = camera.transform);

        // ---- what the buttons and sliders do
        attackButton.onClick.AddListener(attack.AttackButtonClick);
        // Each slot button calls the unequip method for its slot.
        weaponSlot.onClick.AddListener(equip.unEquipWeapon);
        torchSlot.onClick.AddListener(equip.unEquipTorch);
        shopButton.onClick.AddListener(shop.showHideShopPanel);
        // Each press flips the panel's visibility and rebuilds the slots, removing the old ones
        // before creating the new ones.
        inventoryButton.onClick.AddListener(() => { inventoryPanel.SetActive(!inventoryPanel.activeSelf); inventory.removingSlots(); inventory.creatingSlots(); });
        // Build.Button attaches these two actions as click listeners when it creates the buttons.
        Button("PauseButton", mainUI, pause.pauseUnPause);
        Button("SaveButton", mainUI, saveController.SaveAll);

        // ---- the world's fixed objects
        var keeper = Obj("LabyrintKeeper", null, new Vector3(40, 0, 20), "LabyrintKeeper").Model(new Vector3(1, 2, 1));
        // The keeper's 4 by 3 by 4 trigger is wider than its 1 by 2 by 1 model.
        keeper.Box(new Vector3(4, 3, 4), true);
        Obj("LabyrintStaff", null, new Vector3(60, 0, 20), "LabyrintStaff").Model(Vector3.one);
        // A copy of Assets.Chest placed at (20, 0, 20). Renaming it drops "(Clone)", so
        // Program.Find can reach it as "Chest", and its sound system reference is the core object.
        var chest = Object.Instantiate(Assets.Chest, new Vector3(20, 0, 20), Quaternion.identity);
        chest.name = "Chest";
        chest.GetComponent<AnimatorChest>()._soundSystem = core;
        var fire = Obj("FirePlace", null, new Vector3(20, 0, 10), "FirePlace").Model(Vector3.one);
        // The fire place gets a trigger box of 4 by 2 by 4 around a 1-unit model.
        fire.Box(new Vector3(4, 2, 4), true);
        var cave = Obj("CaveEntrance", null, new Vector3(10, 0, 40));
        cave.Box(new Vector3(4, 3, 4), true);
        // The cave entrance is only a 4 by 3 by 4 trigger, and its PlayCaveSound uses the core
        // object.
        cave.Add<PlayCaveSound>(p => p.soundSystem = core);
        var ghost = Object.Instantiate(Assets.Ghost, new Vector3(60, 0, 60), Quaternion.identity);
        ghost.name = "Ghost";
        // Loads the crystal prefab back from the path Assets.RegisterWorld registered it under and
        // places a copy at (30, 0, 30).
        var crystal = Object.Instantiate((GameObject)Resources.Load("GENERATION/Prefabs/Crystals/Crystal1"), new Vector3(30, 0, 30), Quaternion.identity);
        crystal.name = "Crystal";
        var beacon = Obj("Beacon", null, new Vector3(25, 0, 25));
        beacon.AddComponent<CoustonScriptRoration>();
        // The beacon's light starts disabled.
        Obj("BeaconLight", beacon).Add<Light>(l => l.enabled = false);
        // The signpost's target is the chest copy made above.
        Obj("Signpost", null, new Vector3(22, 0, 22)).Add<LookAtBehaviour>(l => l.Target = chest.transform);
        Obj("Billboard", null, new Vector3(24, 2, 22)).AddComponent<LookAtCameraBehaviour>();
        // The windmill's rotation amount is 45 on the z axis only.
        Obj("Windmill", null, new Vector3(26, 3, 22)).Add<RotateBehaviour>(r => r.RotationAmount = new Vector3(0, 0, 45));
        var bird = Obj("Bird", null, new Vector3(28, 5, 22));
        // The bird's 2-second clip is played through PlaySoundWithDelay with a delay of 3.
        bird.AddComponent<AudioSource>().clip = Clip("BirdSong", 2);
        bird.Add<PlaySoundWithDelay>(p => p.delay = 3);
        var app = Obj("AppControl");
        app.AddComponent<QuitBark>(); app.AddComponent<AppQuit>(); app.AddComponent<TimePause>();
        Obj("FPS").AddComponent<FPSDisplay>();
        // A 1 by 1 texture serves as the fade image.
        Obj("Fader").Add<Fading>(f => f.fadeOutTexture = new Texture2D(1, 1));
    }
}
