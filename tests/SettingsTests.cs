/*
 * Checks the Game scene's settings and app controls: sound, graphics and sensitivity sliders and
 * buttons, the language switch, pause, delayed time pause, quitting and the game's sounds. A
 * restart with keepData reuses the test's data folder, which is how saved settings are checked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void Sliders_MuteMusicAndSoundsKeptForTheNextStart_SetGraphicsAndSensitivity()
    {
        World.Game();
        World.Get<Slider>("MusicSlider").value = 0;
        World.Get<Slider>("SoundSlider").value = 0;
        World.Get<Slider>("GraphicsSlider").value = 3;
        World.Get<Slider>("SensSlider").value = 0.5f;
        // Zero on both volume sliders is expected to mute the music on SystemsCore and the Effects
        // source.
        Assert.True(World.Get<AudioSource>("SystemsCore").mute && World.Get<AudioSource>("Effects").mute);
        // Graphics slider value 3 is expected to select quality level 5 with a far clip plane of
        // 150.
        Assert.Equal((5, 150f), (QualitySettings.GetQualityLevel(), Camera.main.farClipPlane));
        Assert.Equal(4.5f, World.Find("Sky").transform.localScale.x, 3);
        Assert.Equal(0.5f, MySingletonClass.Instance.senstitivity);

        // keepData keeps World's data folder, so the new game reads the saved slider values.
        World.Game(keepData: true);
        World.Run(0.1f);
        Assert.Equal(0, World.Get<Slider>("MusicSlider").value);
        Assert.True(World.Get<AudioSource>("SystemsCore").mute && World.Get<AudioSource>("Effects").mute);
    }

    [Fact]
    public void QualityButtons_MusicToggle_AndLanguage()
    {
        World.Game();
        // The quality button path maps 2 to quality level 2 and a far clip plane of 70.
        World.Get<SetQualityGraphics>("Quality").setQualityGraph(2);
        Assert.Equal((2, 70f), (QualitySettings.GetQualityLevel(), Camera.main.farClipPlane));
        var toggle = World.Get<OnOffMusic>("MusicToggle");
        toggle.turnOnOffSound();
        Assert.True(World.Get<AudioSource>("SystemsCore").mute);
        Assert.Equal(toggle.musicOff, toggle.GetComponent<Image>().sprite);
        toggle.turnOnOffSound();
        Assert.False(World.Get<AudioSource>("SystemsCore").mute);
        World.Get<ResourceLanguageBark>("LanguageText").changeLanguage(ResourceLanguageBark.listOfLanguage.Russian);
        Assert.Equal("Язык: русский", World.Get<Text>("LanguageText").text);
    }

    [Fact]
    public void SensitivityTurnsTheView_AndTheLockedControllerDoesNotMove()
    {
        World.Game();
        World.Stand(new Vector3(300, 0, 300));
        MySingletonClass.Instance.senstitivity = 0.5f;
        Host.SetAxis("MouseTouchX", 20);
        Host.Step();
        Host.SetAxis("MouseTouchX", 0);
        // One step with MouseTouchX 20 at sensitivity 0.5 turns the player by 20 × 0.5 = 10
        // degrees.
        Assert.Equal(10, World.Player.transform.eulerAngles.y, 2);
        World.Player.GetComponent<UnitySampleAssets.Characters.FirstPerson.ModifyFirstPersonController>().isLock = true;
        Host.SetAxis("Vertical", 1);
        World.Run(1);
        // With isLock set, a second of forward input leaves the player where World.Stand put it.
        Assert.Equal(new Vector3(300, 0, 300), World.Player.transform.position);
    }

    [Fact]
    public void Pause_StopsTimeAndShowsTheMenu_TimePauseStopsAfterItsDelay_AndQuitEndsTheGame()
    {
        World.Game();
        var pause = World.Get<PauseScriptBark>("SystemsCore");
        pause.pauseUnPause();
        Assert.True(World.Find("PauseMenu").activeSelf);
        Assert.Equal(0, Time.timeScale);
        pause.pauseUnPause();
        Assert.Equal(1, Time.timeScale);
        var timePause = World.Get<TimePause>("AppControl");
        timePause.OnPause();
        World.Run(0.2f);
        // The OnPause delay lies between 0.2 and 0.4 seconds: time still runs at 0.2 and has
        // stopped by 0.4.
        Assert.Equal(1, Time.timeScale);
        World.Run(0.2f);
        Assert.Equal(0, Time.timeScale);
        timePause.OnUnPause();
        Assert.Equal(1, Time.timeScale);
        timePause.OnPause();
        World.Run(0.1f);
        // Unpausing 0.1 seconds in cancels the pending stop, so time is still running 0.5 seconds
        // later.
        timePause.OnUnPause();
        World.Run(0.5f);
        Assert.Equal(1, Time.timeScale);
        World.Get<QuitBark>("AppControl").quitApp();
        Assert.True(Host.QuitRequested);
        World.Game();
        Assert.False(Host.QuitRequested);
        World.Get<AppQuit>("AppControl").OnQuit();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void Sounds_GameMusicPlays_TheCaveStopsAndRestartsIt_TheBirdSingsAgainAfterItsDelay()
    {
        World.Game();
        var music = World.Get<AudioSource>("SystemsCore");
        Assert.True(music.isPlaying && music.clip.name == "GameMusic");
        var cave = World.Find("CaveEntrance").transform.position;
        World.Stand(cave);
        World.Run(0.1f);
        // Standing at the cave entrance stops the music; leaving by 10 units and coming back
        // starts it again.
        Assert.False(music.isPlaying);
        World.Stand(cave + Vector3.right * 10);
        World.Run(0.1f);
        World.Stand(cave);
        World.Run(0.1f);
        Assert.True(music.isPlaying);
        var bird = World.Get<AudioSource>("Bird");
        // The bird is silent after 3 seconds and singing again by 5.5 seconds.
        World.Run(3);
        Assert.False(bird.isPlaying);
        World.Run(2.5f);
        Assert.True(bird.isPlaying);
    }
}
