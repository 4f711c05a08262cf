/*
 * Builds both scenes in code, object by object, and wires each script's fields and each button's
 * click to the methods it calls. Register makes one AudioMixer with five exposed levels and hands
 * BuildMenu and BuildLevel to EngineHost under indexes 0 and 1. Both builders read that mixer, so
 * Register has to run before either is called. Small helpers make a named object, optionally
 * parented and inactive, and give it a label, toast, image or button. Each scene gets its own
 * canvas, GameManager and toast, and BuildLevel turns the heart and six enemy templates into
 * prefabs through EngineHost.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the two scenes as their scene files would hold them, built in code and
/// registered under their build indexes. Only what the scripts look up, bind or call.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set once in Register and given to every GameManager's MixLevels and to the level's pause
    /// snapshots; it stays null if a builder runs before Register.
    /// </summary>
    static AudioMixer mixer;

    public static void Register()
    {
        // One mixer asset for the run, which both scenes' MixLevels point at.
        mixer = new AudioMixer();
        // These five names are the ones MixLevels sets, and all start at 0, so muting (Master at
        // -80) and unmuting (back to 0) move between two known values.
        foreach (string level in new[] { "Master", "PlayerSound", "WeaponSound", "EnemiesSound", "BackgroundMusic" })
            mixer.Expose(level, 0);
        // The builders are passed as delegates and not run here; nothing of either scene exists
        // until its index is loaded.
        EngineHost.RegisterScene(0, BuildMenu);
        EngineHost.RegisterScene(1, BuildLevel);
    }

    /// <summary>
    /// The parent is set before activation, and an object made with active false stays out of
    /// GameObject.Find until something activates it.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text label = Obj(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The object stays active but its text is disabled, so the toast is hidden and Show skips it
    /// until a script enables the text.
    /// </summary>
    static Text Toast(string name, GameObject parent)
    {
        Text toast = Label(name, parent);
        toast.enabled = false;
        return toast;
    }

    static Image Img(string name, GameObject parent) { return Obj(name, parent).AddComponent<Image>(); }

    /// <summary>
    /// Every button also gets an Image, so Show lists it even without a text; a null onClick leaves
    /// the button without a listener.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A sound panel's four sliders and mute toggle, wired to the scene's MixLevels.</summary>
    static (Slider player, Slider weapon, Slider background, Slider enemies, Toggle mute) SoundControls(GameObject panel, MixLevels mixLevels)
    {
        // Each slider forwards its value straight to one MixLevels setter, and no starting value
        // is set here, so the sliders begin at their defaults whatever the mixer holds.
        Slider Level(string name, UnityAction<float> set)
        {
            Slider slider = Obj(name, panel).AddComponent<Slider>();
            slider.onValueChanged.AddListener(set);
            return slider;
        }
        // The tuple order (player, weapon, background, enemies, mute) is what BuildMenu
        // deconstructs into the MainSceneManager fields; reordering it here would bind sliders to
        // the wrong fields.
        Slider player = Level("PlayerSoundSlider", mixLevels.SetPlayerSoundLvl);
        Slider weapon = Level("WeaponSoundSlider", mixLevels.SetWeaponSoundLvl);
        Slider background = Level("BackgroundSoundSlider", mixLevels.SetBackgroundMusicLvl);
        Slider enemies = Level("EnemiesSoundSlider", mixLevels.SetEnemiesSoundLvl);
        Toggle mute = Obj("MuteAllToggle", panel).AddComponent<Toggle>();
        mute.onValueChanged.AddListener(mixLevels.MuteAll);
        return (player, weapon, background, enemies, mute);
    }

    /// <summary>
    /// Each event names a method called at its time; for example, Clip(2f, (0.1f, "playSound"),
    /// (2f, "endName")) is a 2-second clip that calls playSound at 0.1 s and endName at its end.
    /// </summary>
    static AnimationClip Clip(float length, params (float time, string method)[] events)
    {
        var clip = new AnimationClip { length = length };
        foreach (var e in events) clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.method });
        return clip;
    }

    /// <summary>
    /// The GameManager and its MixLevels share one object, so each scene's setters reach the single
    /// shared mixer; firstRun starts true in both scenes.
    /// </summary>
    static GameManager Manager(GameObject canvas)
    {
        GameObject go = Obj("GameManager");
        GameManager gameManager = go.AddComponent<GameManager>();
        gameManager.mixLevels = go.AddComponent<MixLevels>();
        gameManager.mixLevels.masterMixer = mixer;
        gameManager.firstRun = true;
        gameManager.txt = Toast("Toast", canvas);
        return gameManager;
    }

    static void BuildMenu()
    {
        GameObject canvas = Obj("Canvas");
        GameManager gameManager = Manager(canvas);

        MainSceneManager main = Obj("MainSceneManager").AddComponent<MainSceneManager>();
        main.gameManager = gameManager;
        // The field holds the button's GameObject, not the Button, so the menu script can show or
        // hide it as a whole.
        main.resumeButton = Btn("Resume", canvas, main.resumeGame).gameObject;
        Btn("NewGame", canvas, main.newGame);
        Btn("Sound", canvas, main.soundSetting);
        Btn("Quit", canvas, main.Quit);
        // The sound panel and all its controls start inactive, so "set" can't find the sliders
        // until the Sound button opens the panel.
        main.SoundUI = Obj("SoundPanel", canvas, false);
        (main.playerSoundSlider, main.weaponSoundSlider, main.bgSoundSlider, main.enemiesSoundSlider, main.muteAllToggle)
            = SoundControls(main.SoundUI, gameManager.mixLevels);
        Btn("SoundDone", main.SoundUI, main.soundDone);

        FirebaseManager account = Obj("FirebaseManager").AddComponent<FirebaseManager>();
        // Only the login panel starts visible; the sign-in form and the signed-in panel start
        // inactive.
        account.loginPanel = Obj("LoginPanel", canvas);
        account.loginButton = Btn("Login", account.loginPanel, account.loginButtonClicked);
        account.authPanel = Obj("AuthPanel", canvas, false);
        account.txtUserName = Label("UserNameInput", account.authPanel);
        account.txtPassword = Label("PasswordInput", account.authPanel);
        Btn("SignIn", account.authPanel, account.login);
        Btn("SignUp", account.authPanel, account.signUp);
        account.signoutPanel = Obj("SignoutPanel", canvas, false);
        account.usernameText = Label("UserName", account.signoutPanel);
        Btn("SignOut", account.signoutPanel, account.signOut);
        Text giftCode = Label("GiftCode", account.signoutPanel);
        // The lambda reads giftCode.text at click time, so whatever was typed into GiftCode before
        // the tap is what gets submitted.
        Btn("SubmitGift", account.signoutPanel, () => account.submitGift(giftCode.text));
        account.txt = Toast("AccountToast", canvas);

        GameObject adButton = Obj("RewardedAd", canvas);
        UnityAdsManager ads = adButton.AddComponent<UnityAdsManager>();
        ads.gameManager = gameManager;
        ads.rewadedVideoButton = adButton.GetComponent<Button>();
        // One red dot is a child of the ad button and the other sits directly on the canvas.
        ads.redDot = Img("RedDot", adButton);
        ads.btnRedDot = Img("ButtonRedDot", canvas);
    }

    static void BuildLevel()
    {
        GameObject canvas = Obj("Canvas");
        GameManager gameManager = Manager(canvas);

        // The control UI starts active with the sticks and the pause and shop buttons. The pause
        // UI starts inactive, with its menu active and its sound container inactive, so pausing
        // shows the menu first.
        gameManager.controlUI = Obj("ControlUI", canvas);
        Joystick moveStick = Obj("MoveStick", gameManager.controlUI).AddComponent<Joystick>();
        Joystick shootStick = Obj("ShootStick", gameManager.controlUI).AddComponent<Joystick>();
        gameManager.pauseUI = Obj("PauseUI", canvas, false);
        gameManager.menuContainer = Obj("MenuContainer", gameManager.pauseUI);
        gameManager.soundContainer = Obj("SoundContainer", gameManager.pauseUI, false);

        PauseManager pause = Obj("PauseManager").AddComponent<PauseManager>();
        pause.gameManager = gameManager;
        // Both snapshots name states on the shared mixer, which PauseManager switches between.
        pause.paused = new AudioMixerSnapshot(mixer, "Paused");
        pause.unpaused = new AudioMixerSnapshot(mixer, "Unpaused");
        Button pauseButton = Btn("Pause", gameManager.controlUI, pause.Pause);
        Btn("Resume", gameManager.menuContainer, pause.Resume);
        Btn("Sound", gameManager.menuContainer, pause.loadSound);
        Btn("Restart", gameManager.menuContainer, pause.restartLevel);
        Btn("Quit", gameManager.menuContainer, pause.Quit);
        // The returned controls are dropped; in the level only their listeners link them to
        // MixLevels.
        SoundControls(gameManager.soundContainer, gameManager.mixLevels);
        Btn("SoundDone", gameManager.soundContainer, pause.soundDone);

        Obj("FirebaseManager").AddComponent<FirebaseManager>();
        // ScoreManager sits on the label it writes, which starts as "Score: 0".
        ScoreManager score = Label("ScoreText", canvas, "Score: 0").gameObject.AddComponent<ScoreManager>();

        // The player stands at the origin facing +z; enemies spawn in front of it.
        GameObject player = Obj("Player");
        player.tag = "Player";
        player.AddComponent<SphereCollider>().radius = 1f;
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.movementJoystick = moveStick;
        movement.shootingJoystick = shootStick;
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        health.healthUI = Obj("HealthUI", canvas);
        // Ten heart images are added, named Heart 10 through Heart 100 in steps of 10.
        for (int i = 10; i <= 100; i += 10) Img("Heart " + i, health.healthUI);
        health.damageImage = Img("DamageImage", canvas);
        // The damage overlay starts fully transparent.
        health.damageImage.color = Color.clear;
        health.deathClip = new AudioClip("Player Death");
        Light faceLight = Obj("FaceLight", player).AddComponent<Light>();

        // The three arrays are parallel by index: Pistol does 20 every 0.15 s (about 133 a second)
        // and Sniper does 200 every 1 s.
        string[] weaponNames = { "Pistol", "Gun", "Heavy", "Riffle", "Sniper" };
        int[] damages = { 20, 30, 40, 35, 200 };
        float[] rates = { 0.15f, 0.12f, 0.3f, 0.1f, 1f };
        var weapons = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Only the pistol starts active; the other four weapons are built but hidden.
            weapons[i] = Obj(weaponNames[i], player, i == 0);
            GameObject gunEnd = Obj(weaponNames[i] + "GunEnd", weapons[i]);
            // Each gun end sits one unit in front of its weapon, and all five share the face light
            // and the shoot stick.
            gunEnd.transform.localPosition = new Vector3(0, 0, 1);
            gunEnd.AddComponent<ParticleSystem>();
            gunEnd.AddComponent<LineRenderer>();
            gunEnd.AddComponent<AudioSource>();
            gunEnd.AddComponent<Light>();
            PlayerShooting shooting = gunEnd.AddComponent<PlayerShooting>();
            shooting.faceLight = faceLight;
            shooting.shootingJoystick = shootStick;
            shooting.damagePerShot = damages[i];
            shooting.timeBetweenBullets = rates[i];
        }

        GameObject gameOver = Obj("GameOver", canvas);
        gameOver.AddComponent<GameOverManager>().playerHealth = health;
        // The 1.5-second clip calls playerDead at its end and is added under the name GameOver.
        gameOver.AddComponent<Animator>().AddClip(Clip(1.5f, (1.5f, "playerDead")), "GameOver");

        // The heart's collider is a trigger, so the player passes through it; HealManager spawns
        // copies every 5 s at (3, 0, 0).
        GameObject heart = Obj("Heart");
        heart.tag = "Heart";
        heart.AddComponent<HeartScript>();
        heart.AddComponent<rotateScript>();
        SphereCollider heartCollider = heart.AddComponent<SphereCollider>();
        heartCollider.isTrigger = true;
        HealManager heal = Obj("HealManager").AddComponent<HealManager>();
        heal.playerHealth = health;
        heal.Heart = EngineHost.Prefab(heart);
        heal.spawnTime = 5f;
        heal.spawnPoints = new[] { Obj("HeartSpawnPoint").transform };
        heal.spawnPoints[0].position = new Vector3(3, 0, 0);

        EnemyManager enemies = Obj("EnemyManager").AddComponent<EnemyManager>();
        enemies.gameObject.AddComponent<AudioSource>();
        enemies.gameManager = gameManager;
        enemies.ScoreManager = score;
        enemies.playerHealth = health;
        enemies.spawnTime = 3f;
        // The wave and greeting texts start inactive; each has a WavingScript linked back to the
        // manager and a 2-second clip that calls StartWave or GreatingFinished at its end.
        enemies.waveText = Label("WaveText", canvas, "", false);
        enemies.waveText.gameObject.AddComponent<WavingScript>().enemyManager = enemies;
        enemies.waveText.gameObject.AddComponent<Animator>().AddClip(Clip(2f, (2f, "StartWave")));
        enemies.greatingText = Label("GreetingText", canvas, "", false);
        enemies.greatingText.gameObject.AddComponent<WavingScript>().enemyManager = enemies;
        enemies.greatingText.gameObject.AddComponent<Animator>().AddClip(Clip(2f, (2f, "GreatingFinished")));
        // The clips and texts pair by index, so clip 0 "Well Done" goes with "Well Done!".
        enemies.audioClips = new[] { new AudioClip("Well Done"), new AudioClip("Great"), new AudioClip("Awesome") };
        enemies.textClips = new[] { "Well Done!", "Great!", "Awesome!" };
        enemies.mobNametext = Label("MobNameText", canvas, "", false);
        enemies.mobNametext.gameObject.AddComponent<AudioSource>();
        MobsNameScript names = enemies.mobNametext.gameObject.AddComponent<MobsNameScript>();
        names.zomBunny = new AudioClip("ZomBunny");
        names.zomBear = new AudioClip("ZomBear");
        names.hellephant = new AudioClip("Hellephant");
        names.robots = new AudioClip("Robot");
        names.alien = new AudioClip("Alien");
        names.spider = new AudioClip("Spider");
        enemies.mobNametext.gameObject.AddComponent<Animator>().AddClip(Clip(2f, (0.1f, "playSound"), (2f, "endName")));
        enemies.spawnPoints = new[] { Obj("EnemySpawnPoint1").transform, Obj("EnemySpawnPoint2").transform };
        // Both spawn points lie straight ahead of the player on +z, at distances of 6 and 9.
        enemies.spawnPoints[0].position = new Vector3(0, 0, 6);
        enemies.spawnPoints[1].position = new Vector3(0, 0, 9);
        // The arguments are health, score, damage and time between attacks; for example, the
        // spider has 150 health, gives 60 points and hits for 10 every 0.5 s.
        enemies.bunnyEnemy = Enemy("ZomBunny", EnemyHealth.EnemyType.Bunny, 100, 10, 10, 1f);
        enemies.bearEnemy = Enemy("ZomBear", EnemyHealth.EnemyType.Bear, 100, 10, 15, 1f);
        enemies.hellephantEnemy = Enemy("Hellephant", EnemyHealth.EnemyType.Hellephant, 300, 50, 30, 1.5f);
        enemies.robotEnemy = Enemy("Robot", EnemyHealth.EnemyType.Robot, 200, 30, 20, 1f);
        enemies.alienEnemy = Enemy("Alien", EnemyHealth.EnemyType.Alien, 250, 40, 25, 1f);
        enemies.spiderEnemy = Enemy("Spider", EnemyHealth.EnemyType.Spider, 150, 60, 10, 0.5f);

        WeaponsManager weaponsManager = Obj("WeaponsManager").AddComponent<WeaponsManager>();
        // The weapon shop starts hidden, and its buttons are made inside it.
        weaponsManager.weaponShop = Obj("WeaponShop", canvas, false);
        weaponsManager.buttonEnabled = new Sprite("ButtonEnabled");
        weaponsManager.buttonDisabled = new Sprite("ButtonDisabled");
        weaponsManager.pistol = weapons[0];
        weaponsManager.gun = weapons[1];
        weaponsManager.heavy = weapons[2];
        weaponsManager.riffle = weapons[3];
        weaponsManager.sniper = weapons[4];
        var weaponButtons = new Button[5];
        // These handlers follow weaponNames' order, so the button at index i calls the i-th
        // handler.
        UnityAction[] clicks = { weaponsManager.pistolButtonClicked, weaponsManager.gunButtonClicked, weaponsManager.heavyButtonClicked,
            weaponsManager.riffleButtonClicked, weaponsManager.sniperButtonClicked };
        for (int i = 0; i < 5; i++)
        {
            weaponButtons[i] = Btn(weaponNames[i] + "Button", weaponsManager.weaponShop, clicks[i]);
            Label(weaponNames[i] + "Label", weaponButtons[i].gameObject);
        }
        weaponsManager.pistolButton = weaponButtons[0];
        weaponsManager.gunButton = weaponButtons[1];
        weaponsManager.heavyButton = weaponButtons[2];
        weaponsManager.riffleButton = weaponButtons[3];
        weaponsManager.sniperButton = weaponButtons[4];
        Button weaponShopButton = Btn("OpenWeaponShop", gameManager.controlUI, weaponsManager.openShop);
        Btn("CloseWeaponShop", weaponsManager.weaponShop, weaponsManager.closeShop);

        ShopManagerScript shop = Obj("ShopManager").AddComponent<ShopManagerScript>();
        shop.coinShop = Obj("CoinShop", canvas, false);
        // The rewards and amounts pair by index, so Buy100Coins has product id "coins_100" and
        // calls _100CoinDone; every failure goes to OnFailedIAP.
        UnityAction[] rewards = { shop._100CoinDone, shop._500CoinDone, shop._800CoinDone, shop._1000CoinDone, shop._3000CoinDone, shop._5000CoinDone };
        string[] amounts = { "100", "500", "800", "1000", "3000", "5000" };
        for (int i = 0; i < 6; i++)
        {
            IAPButton purchase = Obj("Buy" + amounts[i] + "Coins", shop.coinShop).AddComponent<IAPButton>();
            purchase.productId = "coins_" + amounts[i];
            purchase.onPurchaseComplete.AddListener(rewards[i]);
            purchase.onPurchaseFailed.AddListener(shop.OnFailedIAP);
        }
        Button coinShopButton = Btn("OpenCoinShop", gameManager.controlUI, shop.openShop);
        Btn("CloseCoinShop", shop.coinShop, shop.closeShop);
        shop.txt = Toast("ShopToast", canvas);

        tutScript tutorial = Obj("Tutorial").AddComponent<tutScript>();
        tutorial.panel = Obj("TutorialPanel", canvas, false);
        string[] hints = { "Hold the left stick to move", "Hold the right stick to shoot", "Buy weapons in the weapon shop", "Get coins in the coin shop" };
        tutorial.tutObjects = new GameObject[hints.Length];
        for (int i = 0; i < hints.Length; i++)
        {
            // The panel and all four hints start inactive.
            tutorial.tutObjects[i] = Label("Hint" + (i + 1), tutorial.panel, hints[i], false).gameObject;
            tutMoveScript arrow = tutorial.tutObjects[i].AddComponent<tutMoveScript>();
            // Each hint gets exactly one direction: hint 1 left, hint 2 right, hint 3 up and hint
            // 4 down.
            arrow.movingLeft = i == 0;
            arrow.movingRight = i == 1;
            arrow.movingUp = i == 2;
            arrow.movingDown = i == 3;
        }
        Btn("Back", tutorial.panel, tutorial.back);
        tutorial.pauseButton = pauseButton;
        tutorial.weaponButton = weaponShopButton;
        tutorial.shopButton = coinShopButton;
        tutorial.shootJoystick = shootStick;
        tutorial.moveJoystick = moveStick;

        // Unlike the menu's ad manager, this one gets no fields set here; GameManager keeps it as
        // adsManager.
        gameManager.adsManager = Obj("AdButton", canvas).AddComponent<UnityAdsManager>();
    }

    static GameObject Enemy(string name, EnemyHealth.EnemyType type, int startingHealth, int scoreValue, int attackDamage, float timeBetweenAttacks)
    {
        GameObject enemy = Obj(name);
        enemy.layer = LayerMask.NameToLayer("Shootable");
        // There are two spheres: a solid 0.8 body and a 1.2 trigger reach. With the player's
        // radius of 1, the reach touches it when the centres are within 2.2, so an enemy from z =
        // 6 must close 3.8 units before attacking.
        enemy.AddComponent<SphereCollider>().radius = 0.8f;
        // The enemy's reach: a trigger a little wider than its body.
        SphereCollider reach = enemy.AddComponent<SphereCollider>();
        reach.radius = 1.2f;
        reach.isTrigger = true;
        EnemyHealth health = enemy.AddComponent<EnemyHealth>();
        health.enemyType = type;
        health.startingHealth = startingHealth;
        health.scoreValue = scoreValue;
        EnemyAttack attack = enemy.AddComponent<EnemyAttack>();
        attack.attackDamage = attackDamage;
        attack.timeBetweenAttacks = timeBetweenAttacks;
        // The caller keeps what Prefab returns as the template for that enemy kind.
        return EngineHost.Prefab(enemy);
    }
}
