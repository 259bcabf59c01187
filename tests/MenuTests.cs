/*
 * Drives the main menu end to end through a started game host: each test starts the game, advances
 * time or clicks controls by name through host commands and Game helpers, then checks which panels
 * are shown, which sounds play, the active scene index and mixer values. Time moves only when the
 * host is told to wait or run, so every assertion follows a fixed sequence of commands. The
 * options and credits tests also carry state across menus, checking that volumes reach the pause
 * menu and that level progress changes the credits music.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
    [Fact]
    public void M1_SplashScreens()
    {
        Host host = Game.Start();
        // The waits add up, so the checks fall at 2, 3.5 and 5.5 seconds after start: the first
        // splash alone, then the second alone, then neither.
        host.Do("wait 2");
        Assert.True(Game.Shown("DradaNorSplash"));
        Assert.False(Game.Shown("GuildhallSplash"));
        host.Do("wait 1.5");
        Assert.False(Game.Shown("DradaNorSplash"));
        Assert.True(Game.Shown("GuildhallSplash"));
        host.Do("wait 2");
        Assert.False(Game.Shown("DradaNorSplash") || Game.Shown("GuildhallSplash"));
    }

    [Fact]
    public void M2_Play()
    {
        Host host = Game.Start();
        host.Do("wait 0.1");
        Game.Click("Play");
        // The hint is already set when Play is clicked, before any frame runs; one further frame
        // is enough for scene 1 to become active.
        Assert.Equal("Opossum carry their babies on their backs.", Game.Text("Hint"));
        host.Run(Engine.frameSeconds);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void M3_LevelSelect()
    {
        Host host = Game.Start();
        Game.Play(host, "wait 0.1", "click LevelSelect");
        Button level2 = Game.Get<Button>("Level2");
        // A locked level is both disabled and drawn at half alpha, while level 1 stays clickable.
        Assert.False(level2.enabled);
        Assert.Equal(0.5f, level2.image.color.a);
        Assert.False(Game.Get<Button>("Level3").enabled);
        Assert.True(Game.Get<Button>("Level1").enabled);

        // Clicking the locked button reports false, and half a second later the menu scene at
        // index 0 is still active.
        Assert.False(Game.Click("Level2"));
        host.Do("wait 0.5");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        host.Do("click LevelSelectBack");
        Assert.False(Game.Shown("LevelSelectPanel"));
        host.Do("click LevelSelect");
        Game.Click("Level1");
        Assert.True(Game.Shown("LoadingScreen"));
        host.Run(Engine.frameSeconds);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void M4_Options()
    {
        Host host = Game.Start();
        Game.Play(host, "wait 0.1", "click Options", "slide MusicSlider 0.5", "slide SfxSlider 0.1");
        AudioMixer mixer = Object.FindObjectOfType<AudioOptions>().masterMixer;
        mixer.GetFloat("musicVolume", out float music);
        mixer.GetFloat("sfxVolume", out float sfx);
        // The expected decibel values equal 20·log10 of each slider value: 0.5 gives about -6.02
        // and 0.1 gives -20.
        Assert.Equal(-6.02f, music, 0.01f);
        Assert.Equal(-20f, sfx, 0.01f);
        host.Do("click OptionsBack");
        Assert.False(Game.Shown("OptionsPanel"));

        // The level's options, from the pause menu, show the same volumes and keep time stopped.
        Game.Play(host, "click Play", "wait 6", "click Pause", "click Options");
        Assert.Equal(0.5f, Game.Get<Slider>("MusicSlider").value);
        Assert.Equal(0.1f, Game.Get<Slider>("SfxSlider").value);
        Assert.Equal(0, Time.timeScale);
        mixer.GetFloat("musicVolume", out music);
        Assert.Equal(-6.02f, music, 0.01f);
        host.Do("click OptionsBack");
        Assert.False(Game.Shown("OptionsMenu"));
    }

    [Fact]
    public void M5_Credits()
    {
        Host host = Game.Start();
        host.Do("wait 0.1");
        Animator scroll = Object.FindObjectOfType<MainMenuUIState>().creditsMenu.GetComponent<Animator>();
        // Clearing the recorded state first means the assertion proves that the Credits click
        // itself started the scroll, not an earlier play.
        scroll.playedState = null;
        host.Do("click Credits");
        Assert.Equal("ScrollingAnim", scroll.playedState);
        Assert.True(Game.Playing("MainMenuMusic"));
        host.Do("click CreditsBack");
        Assert.False(Game.Shown("CreditsPanel"));

        // Once level 3 is complete, the credits bring the end-game music.
        Object.FindObjectOfType<TotalProgressTracker>().hasCompletedLevel[2] = true;
        scroll.playedState = null;
        host.Do("click Credits");
        Assert.Equal("ScrollingAnim", scroll.playedState);
        // With progress set, the credits replace the menu music rather than play over it, and
        // leaving them brings the menu music back.
        Assert.False(Game.Playing("MainMenuMusic"));
        Assert.True(Game.Playing("End Game Sound"));
        Game.Play(host, "click CreditsBack", "wait 0.1");
        Assert.True(Game.Playing("MainMenuMusic"));
        Assert.False(Game.Playing("End Game Sound"));
    }

    [Fact]
    public void M6_Quit()
    {
        Host host = Game.Start();
        host.Do("click Quit");
        Assert.True(host.hasQuit);
    }

    [Fact]
    public void M7_ClickSound()
    {
        Host host = Game.Start();
        host.Do("wait 0.1");
        Assert.False(Game.Playing("ClickSound"));
        host.Do("click Options");
        Assert.True(Game.Playing("ClickSound"));
    }
}
