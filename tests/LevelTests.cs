/*
 * Plays the level scene through typed commands and checks its rules: tutorial hints under a
 * stopped clock, stick movement and aiming, fire rate, wave clearing and the next wave's banner,
 * new enemy kinds, score and throttled high-score saving, contact damage and heart pickups, death
 * and the return to the menu, the pause and sound menus, and the weapon shop. Most tests reach a
 * running level through Program.Start or StartWith followed by PlayNewGame, then move game time on
 * with wait commands.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void TutorialShowsHintsWhileTimeStandsStill()
    {
        Program.Start();
        Do("tap NewGame", "wait 0.1");
        // Hints are shown with timeScale at 0, yet the Hint1 arrow is expected to move during 0.2
        // seconds of waiting.
        Assert.True(Shown("Hint1"));
        Assert.Equal(0, Time.timeScale);
        Transform arrow = GameObject.Find("Hint1").transform;
        float x = arrow.position.x;
        Do("wait 0.2");
        Assert.NotEqual(x, arrow.position.x);
        // Two touches 0.1 seconds apart move on by one hint only, and Back later returns to Hint1.
        Do("touch", "wait 0.1", "touch");
        Assert.True(Shown("Hint2"));
        Do("wait 0.6", "tap Back");
        Assert.True(Shown("Hint1"));
        Do("wait 0.6");
        // Forty-five touches with no time between them are likewise expected to advance a single
        // hint.
        Do(Enumerable.Repeat("touch", 45).ToArray());
        Assert.True(Shown("Hint2"));
        Do("wait 0.6", "touch", "wait 0.6", "touch", "wait 0.6");
        Assert.True(Shown("Hint4"));
        // The touch on the fourth hint ends the tutorial: the clock runs again and the save
        // records that the first run is over.
        Do("touch");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("TutorialPanel"));
        Assert.False(Saved().firstRun);
    }

    [Fact]
    public void SticksMoveWalkAndTurnThePlayer()
    {
        Program.Start();
        PlayNewGame();
        Transform player = GameObject.Find("Player").transform;
        Do("move 1 0", "wait 1");
        Assert.InRange(player.position.x, 5.8f, 6.2f);
        Assert.True(Get<Animator>().GetBool("IsWalking"));
        // Releasing the move stick clears IsWalking, and the aim stick alone turns the player to
        // face along -x.
        Do("move 0 0", "aim -1 0");
        Assert.False(Get<Animator>().GetBool("IsWalking"));
        Assert.True(player.forward == new Vector3(-1, 0, 0));
    }

    [Fact]
    public void HeldShootStickFiresAtTheWeaponsRate()
    {
        Program.Start();
        PlayNewGame();
        Do("wait 2.1");
        // Each hit takes 20: health is 80 right after aiming, still 80 at 0.1 seconds and 60 by
        // 0.2, so the firing interval lies between those two waits.
        EnemyHealth enemy = Get<EnemyHealth>();
        Do("aim 0 1");
        Assert.Equal(80, enemy.currentHealth);
        Do("wait 0.1");
        Assert.Equal(80, enemy.currentHealth);
        Do("wait 0.1");
        Assert.Equal(60, enemy.currentHealth);
    }

    [Fact]
    public void ClearedWaveGreetsSavesAndShowsTheNext()
    {
        Program.Start();
        PlayNewGame();
        // Aiming up for 3.5 seconds clears the first wave; waveNumber then counts cleared waves,
        // and the save stores the same 1.
        Do("aim 0 1", "wait 3.5");
        Assert.Equal(1, EnemyManager.waveNumber);
        Do("wait 1");
        Text greeting = Find<Text>("GreetingText");
        AudioSource voice = Get<EnemyManager>().GetComponent<AudioSource>();
        Assert.True(voice.isPlaying);
        // The greeting is the voice clip's name followed by '!' marks.
        Assert.Equal(voice.clip.name, greeting.text.TrimEnd('!'));
        Do("wait 2");
        Assert.Equal("Wave 2", TextOf("WaveText"));
        Assert.Equal(1, Saved().waveNumber);
    }

    [Fact]
    public void NewKindShowsItsNameWithItsSound()
    {
        // The save at wave 10 resumes one wave later, where the test expects a ZomBear banner
        // playing a clip of the same name and two bears.
        StartWith(d => { d.waveNumber = 10; d.waveScore = 100; d.lastSave = 5; });
        Do("tap Resume", "wait 0.1", "touch", "wait 0.6", "touch", "wait 0.6", "touch", "wait 0.6", "touch", "wait 2.5");
        Assert.Equal("ZomBear", TextOf("MobNameText"));
        AudioSource sound = Find<AudioSource>("MobNameText");
        Assert.Equal("ZomBear", sound.clip.name);
        Assert.True(sound.isPlaying);
        Assert.Equal(2, Get<EnemyManager>().bearCount);
    }

    [Fact]
    public void KillRaisesScoreAndHighScoreSavedPastTheThrottle()
    {
        StartWith(d => { d.highScore = 5; d.lastSave = 5; });
        PlayNewGame();
        Do("aim 0 1", "wait 3");
        Assert.Equal("Score: 10", TextOf("ScoreText"));
        // The kill raises the high score to 10 at once, but the save keeps 5 until the later save
        // about four seconds on.
        Assert.Equal(10, ScoreManager.highScore);
        Assert.Equal(5, Saved().highScore);
        Do("wait 4");
        Assert.Equal(10, Saved().highScore);
    }

    [Fact]
    public void EnemyInReachHurtsOncePerIntervalAndAHeartHeals()
    {
        Program.Start();
        PlayNewGame();
        PlayerHealth health = Get<PlayerHealth>();
        // Walking up for 1.25 seconds brings the player into an enemy's reach: one hit of 10, a
        // heart object named Heart 90 instead of Heart 100, and a visible damage image.
        Do("wait 3", "move 0 1", "wait 1.25", "move 0 0");
        Assert.Equal(90, health.currentHealth);
        Assert.True(Shown("Heart 90"));
        Assert.False(Shown("Heart 100"));
        Assert.NotEqual(Color.clear, Find<Image>("DamageImage").color);
        Do("wait 1");
        // Another second in reach costs one more hit of 10.
        Assert.Equal(80, health.currentHealth);
        Do("move 0 -1", "wait 1.25", "move 0 0");
        int hurt = health.currentHealth;
        Do("wait 1");
        // Once out of reach, health holds for a full second.
        Assert.Equal(hurt, health.currentHealth);
        Transform heart = GameObject.Find("Heart").transform;
        Quaternion turned = heart.rotation;
        Do("wait 0.1");
        // The heart pickup spins, and walking right for 0.5 seconds collects it for 10 health and
        // removes it.
        Assert.NotEqual(turned.z, heart.rotation.z);
        Do("move 1 0", "wait 0.5");
        Assert.Equal(hurt + 10, health.currentHealth);
        Assert.False(Shown("Heart"));
        Assert.Equal(0, Get<HealManager>().heartCount);
        EngineHost.Run(() => health.AddHealth(50));
        // Adding 50 is expected to stop at the 100 maximum.
        Assert.Equal(100, health.currentHealth);
    }

    [Fact]
    public void DeathInAnEnemysReachSavesShowsTheAdAndLoadsTheMenu()
    {
        Program.Start();
        PlayNewGame();
        // After the first hit at 90, nine more one-second hits reach 0 inside the 9.5-second wait,
        // and movement is then disabled.
        Do("wait 3", "move 0 1", "wait 1.25", "move 0 0", "wait 9.5");
        Assert.Equal(0, Get<PlayerHealth>().currentHealth);
        Assert.False(Get<PlayerMovement>().enabled);
        Assert.False(Shown("Heart 10"));
        Do("wait 0.7");
        Assert.Equal(0, Get<PlayerHealth>().currentHealth);
        Do("wait 0.8");
        // About 1.5 seconds after death the menu scene, build index 0, is loaded, the save is
        // rewritten, and the ad line appears on the error stream.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Saved().lastSave > 10);
        Assert.Contains("ad played: video", log.ToString());
    }

    [Fact]
    public void PauseStopsTimeAndEscapeClosesTheSoundPanelFirst()
    {
        StartWith(d => { d.waveNumber = 3; d.lastSave = 5; });
        Do("tap Resume");
        Do("touch", "wait 0.6", "touch", "wait 0.6", "touch", "wait 0.6", "touch");
        AudioMixer mixer = Get<GameManager>().mixLevels.masterMixer;
        Do("tap Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseUI"));
        Assert.Equal("Paused", mixer.currentSnapshot.name);
        // Escape toggles pause, switching the mixer between its Paused and Unpaused snapshots.
        Do("key escape");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseUI"));
        Assert.Equal("Unpaused", mixer.currentSnapshot.name);
        Do("key escape", "tap Sound");
        Assert.False(Shown("MenuContainer"));
        // With the sound panel open, escape closes only that panel and returns to the pause menu
        // with time still stopped; the slider's level is already in the save.
        Do("set EnemiesSoundSlider -30", "key escape");
        Assert.False(Shown("SoundContainer"));
        Assert.True(Shown("MenuContainer"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(-30, Saved().enemySound);
        // Restart reloads the level at wave 1, and escape then reopens the menu to reach Quit.
        Do("tap Restart", "wait 0.1");
        Assert.Equal("Wave 1", TextOf("WaveText"));
        Do("key escape", "tap Quit");
        Assert.True(EngineHost.quitRequested);
    }

    [Fact]
    public void WeaponShopBuysAndEquips()
    {
        StartWith(d => { d.coins = 250; d.lastSave = 5; });
        PlayNewGame();
        Do("tap OpenWeaponShop");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Buy", TextOf("GunLabel"));
        Assert.False(Find<Button>("HeavyButton").enabled);
        Assert.Equal(Color.gray, Find<Text>("HeavyLabel").color);
        Do("tap HeavyButton", "tap GunButton");
        // The gun costs 200, leaving 50 of the 250 coins; the tap on the disabled HeavyButton
        // changes nothing.
        Assert.Equal(50, GameManager.coins);
        Assert.True(Saved().unlockedWeapon[1]);
        Assert.Equal("Equip", TextOf("GunLabel"));
        // A second tap on a bought weapon equips it, swapping the visible model and saving index
        // 1.
        Do("tap GunButton");
        Assert.True(Shown("Gun"));
        Assert.False(Shown("Pistol"));
        Assert.Equal(1, Saved().currentWeapon);
        Assert.Equal("Equipped", TextOf("GunLabel"));
        Do("tap CloseWeaponShop");
        Assert.Equal(1, Time.timeScale);
    }
}
