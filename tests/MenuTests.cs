/*
 * Starts at the menu, mostly from a save written by StartWith, and checks what the menu does with
 * it: loading progress and sound levels, falling back to defaults on an unreadable file, New Game,
 * Resume, the sound panel and Quit.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensWithSavedProgress()
    {
        // muteAll -80 is expected to show as the mute toggle switched on, and playerSound -20 to
        // reach both the mixer and its slider.
        StartWith(d => { d.coins = 350; d.highScore = 90; d.waveNumber = 4; d.waveScore = 80; d.currentWeapon = 1;
            d.unlockedWeapon = new[] { true, true, false, false, false }; d.playerSound = -20; d.muteAll = -80; d.lastSave = 5; });
        Do("wait 0.1", "tap Sound");
        Assert.Equal(350, GameManager.coins);
        Assert.Equal(90, ScoreManager.highScore);
        Assert.Equal(80, EnemyManager.waveScore);
        Assert.True(GameManager.unlockedWeapon[1]);
        Assert.Equal(1, GameManager.currentWeapon);
        Assert.False(Get<GameManager>().firstRun);
        Get<GameManager>().mixLevels.masterMixer.GetFloat("PlayerSound", out float level);
        Assert.Equal(-20, level);
        Assert.Equal(-20, Find<Slider>("PlayerSoundSlider").value);
        Assert.True(Find<Toggle>("MuteAllToggle").isOn);
        Assert.True(Shown("Resume"));
    }

    [Fact]
    public void UnreadableSaveKeepsDefaultsAndHidesResume()
    {
        // With the save unreadable the game still starts, with the default 100 coins and no Resume
        // button.
        File.WriteAllText(dataFile, "not json");
        Program.Start();
        Do("wait 0.1");
        Assert.Equal(100, GameManager.coins);
        Assert.False(Shown("Resume"));
    }

    [Fact]
    public void NewGameResetsProgressSavesAndLoadsWaveOne()
    {
        StartWith(d => { d.waveNumber = 4; d.waveScore = 80; d.lastSave = 5; });
        // New Game writes the reset wave and score to the save before the level loads; the
        // 0.1-second wait then lets the scene change.
        Do("tap NewGame");
        Assert.Equal(0, Saved().waveNumber);
        Assert.Equal(0, Saved().waveScore);
        Do("wait 0.1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Wave 1", TextOf("WaveText"));
    }

    [Fact]
    public void ResumeLoadsTheSavedWaveAndItsScore()
    {
        StartWith(d => { d.waveNumber = 4; d.waveScore = 80; d.lastSave = 5; });
        Do("tap Resume", "wait 0.1");
        // The save holds the last cleared wave, so a saved 4 resumes at "Wave 5" with its 80 score
        // carried over.
        Assert.Equal("Wave 5", TextOf("WaveText"));
        Assert.Equal(80, ScoreManager.score);
    }

    [Fact]
    public void SoundPanelSetsTheMixerAndTheLevelsOutliveTheSceneLoad()
    {
        StartWith(d => { d.waveNumber = 2; d.lastSave = 5; });
        // Turning mute on is saved as -80, the same level that reads back as a switched-on toggle.
        Do("tap Sound", "set WeaponSoundSlider -10", "set MuteAllToggle on", "tap SoundDone");
        Assert.False(Shown("SoundPanel"));
        float menuSave = Saved().lastSave;
        Assert.Equal(-10, Saved().weaponSound);
        Assert.Equal(-80, Saved().muteAll);
        // A second of play in the level saves again, as the newer lastSave shows, and the sound
        // levels survive that scene load and save.
        Do("tap Resume", "wait 1");
        Assert.True(Saved().lastSave > menuSave);
        Assert.Equal(-10, Saved().weaponSound);
        Assert.Equal(-80, Saved().muteAll);
    }

    [Fact]
    public void QuitQuits()
    {
        Program.Start();
        Do("tap Quit");
        Assert.True(EngineHost.quitRequested);
    }
}
