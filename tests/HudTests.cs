/*
 * Drives the Game scene and checks its display, props, held items, singletons and screen fade.
 * Each test starts with World.Game, which gives a new temp data folder, resets Host, seeds Random
 * with 7 and loads the scene. World.Run then advances time in 0.02-second steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests
{
    [Fact]
    public void Hud_FpsLabel_Pointer_FacingAndTurningObjects_Scrolling_Blur_Scale_BlockAndDialogBox()
    {
        World.Game();
        World.Stand(new Vector3(24, 0, 12));
        var pointer = World.Player.GetComponent<QuestSystem>().pointer;
        pointer.isShow = true;
        pointer.target = World.Find("LabyrintKeeper");
        World.Run(3);
        // At 0.02-second steps the averaged rate on the label reads 50 frames per second.
        Assert.StartsWith(" avFPS 50", Host.LastLabel);
        var line = pointer.transform.GetChild(0);
        Assert.True(line.gameObject.activeSelf);
        // With the keeper at (40, 0, 20), the direction (16, 0, 8) normalises to about (0.894, 0,
        // 0.447), so the line's third point sits 2 units along it and 1 up, near (25.79, 1,
        // 12.89).
        Assert.Equal(new Vector3(24, 0, 12) + (new Vector3(40, 0, 20) - new Vector3(24, 0, 12)).normalized * 2 + Vector3.up, line.GetComponent<LineRenderer>().positions[2]);
        var signpost = World.Find("Signpost").transform;
        // A dot product above 0.99 allows about 8 degrees between the signpost's forward and the
        // direction to the chest.
        Assert.True(Vector3.Dot(signpost.forward, (World.Find("Chest").transform.position - signpost.position).normalized) > 0.99f);
        var billboard = World.Find("Billboard").transform;
        // Flattening the camera offset keeps only the billboard's turn about the vertical axis.
        Assert.True(Vector3.Dot(billboard.forward, Vector3.Scale(Camera.main.transform.position - billboard.position, new Vector3(1, 0, 1)).normalized) > 0.99f);
        Assert.InRange(World.Find("Windmill").transform.eulerAngles.z, 135, 138);
        Assert.InRange(World.Get<Renderer>("Sky").materials[0].GetTextureOffset("_MainTex").x, 3, 3.1f);
        Assert.False(World.Find("Blur").activeSelf);
        Assert.Equal(new Vector2(Screen.width, Screen.height), World.Get<CanvasScaler>("Canvas").referenceResolution);
        Assert.False(World.Find("BlockScreen").activeSelf);
        Assert.False(World.Find("InfoPanel").activeSelf);
        World.Get<OpenDialogBox>("InfoButton").showHideDialogBox();
        Assert.True(World.Find("InfoPanel").activeSelf);
    }

    [Fact]
    public void HeldItems_Singletons_TreeObstacles_AndTheFade()
    {
        World.Game();
        var holder = World.Get<InitWeapon>("WeaponBox");
        holder.EquipWeapon(Assets.Item("Axe"));
        holder.EquipTorch(Assets.Item("Torch"));
        Assert.Equal(1, holder.transform.childCount);
        holder.UnEquipWeapon();
        World.Run(0.1f);
        Assert.Equal(0, holder.transform.childCount);
        Assert.Same(World.Get<SoundSystem>("SystemsCore"), Singleton<SoundSystem>.Instance);
        Assert.Same(World.Get<MySingletonClass>("GameState"), MySingletonClass.Instance);
        // World.Stand faces the player along +z, so the tree at z 310 is ahead and the one at z
        // 290 is behind.
        World.Stand(new Vector3(300, 0, 300));
        var ahead = World.Put((GameObject)Resources.Load("GENERATION/Prefabs/Trees/Tree1"), new Vector3(300, 0, 310));
        var behind = World.Put((GameObject)Resources.Load("GENERATION/Prefabs/Trees/Tree1"), new Vector3(300, 0, 290));
        World.Run(0.1f);
        Assert.True(ahead.transform.GetChild(0).GetComponent<NavMeshObstacle>().enabled);
        Assert.False(behind.transform.GetChild(0).GetComponent<NavMeshObstacle>().enabled);
        Assert.Equal(0.8f, World.Get<Fading>("Fader").BeginFade(1));

        // After a reset with no scene loaded, the singleton has to create its own object, named
        // after its class.
        World.Fresh();
        Assert.Equal("MySingletonClass", MySingletonClass.Instance.name);
    }

    [Fact]
    public void Fader_FadesInOverTheScreenAfterTheLoad_AndBeginFadeBringsTheFadeBack()
    {
        World.Game();
        var fader = World.Get<Fading>("Fader");
        // Stops 0.15 seconds short of a full fade, for example at 0.35 seconds when fadeSpeed is
        // 2, so the overlay should be almost but not fully clear.
        World.Run(1 / fader.fadeSpeed - 0.15f);
        var drawn = Host.LastTexture;
        Assert.Equal((fader.fadeOutTexture, 1280f, 720f, -1000), (drawn.texture, drawn.position.width, drawn.position.height, drawn.depth));
        Assert.InRange(drawn.color.a, 0.01f, 0.1f);
        World.Run(0.15f);
        Assert.Equal(0, Host.LastTexture.color.a);
        fader.BeginFade(1);
        World.Run(1 / fader.fadeSpeed + 0.05f);
        Assert.Equal(1, Host.LastTexture.color.a);
    }
}
