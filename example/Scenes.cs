// The engine's part that the scenes would do: the scenes themselves are not written, so for each
// scene the code loads this creates the objects its scripts read, with their fields and events
// wired as the scene would. The art is blank placeholders.
using System.Collections.Generic;
using com.ootii.Cameras;
using ControlFreak2;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Holds the menu scene's objects for the driver; BuildMenu fills it, and its one cash Text is
/// shared by the manager and the ads script.
/// </summary>
public class MenuScene
{
    public MenuManager manager;
    public MenuSettingsManager settings;
    public MenuAds ads;
    public Text cash;
    public DOTweenAnimation showQuitBox;
    public MyTypeWriterEffect title;
}

/// <summary>
/// Both tweens sit on one Blackout object; only the game-bound one is also handed to the manager.
/// </summary>
public class MissionSelectScene
{
    public MissionSelectManager manager;
    public DOTweenAnimation blackoutGotoGame, blackoutGotoMenu;
}

/// <summary>
/// References to the game scene's objects, filled by BuildGame and its helpers; several are only
/// colliders or scripts that a driver sends trigger messages to.
/// </summary>
public class GameScene
{
    public GameplayManager manager;
    public GameplaySettingsManager settings;
    public TimerScript timer;
    public ObjectivesScript objectives;
    public PlayerScript player;
    public PlayerControl control;
    public CapsuleCollider playerCollider;
    public AnalogLockpickScript lockpick;
    public LockpickHead lockpickHead;
    public Collider lockPin, wall;
    public DoorsScript doorOutside, doorInside;
    public EnterCodeMinigameScript keypad;
    public HackDoorScript hackDoor;
    public Collider missionCompleteTrigger, codeTrigger, hackTrigger, cover, cardPickup, keyDoor;
    public EnemyAIScript guard, whistleGuard, fighter, secondFighter;
    public CameraDetectionScript securityCamera;
    public LaserDetectionScript laser;
    public SimpleEnemyCar car;
    public TriggerGenericScript officeTrigger;
}

/// <summary>
/// Keeps the managers made at boot and the holder of whichever scene was loaded last; Load clears
/// all three holders on every load, so at most one is set, and none after LoadingScene.
/// </summary>
public static class Scenes
{
    public static GameManager gameManager;
    public static SoundManager sound;
    public static MenuScene Menu;
    public static MissionSelectScene MissionSelect;
    public static GameScene Game;

    /// <summary>
    /// A first run: creates GameManager and SoundManager, which persist, selects the mission and
    /// loads the first scene.
    /// </summary>
    public static void Boot(string firstScene = "Menu", int mission = 1)
    {
        // Reset comes before any object is made, since every GameObject adds itself to Engine's
        // object list when it is constructed.
        Engine.Reset();
        gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        GameObject soundObject = new GameObject("SoundManager");
        sound = soundObject.AddComponent<SoundManager>();
        // Each name must match a public AudioSource field of SoundManager exactly, or GetField
        // gives null and SetValue throws; all the sources sit on the SoundManager object.
        foreach (string field in new[] { "menuBGMusic", "gamePlayBGMusic", "whistle", "padBeep", "incorrectCode", "correntCode", "doorOpenned", "picklockClick", "hitSound", "error", "cheers", "neckCrackSound", "heyYouSound", "assassinateSound" })
            typeof(SoundManager).GetField(field).SetValue(sound, soundObject.AddComponent<AudioSource>());
        // Set before any scene exists: BuildMissionItems reads it when the Game scene is built, to
        // place the mission area at that mission's spawn point.
        gameManager.selectedMission = mission;
        Engine.Frame();
        // From here on every scene load, including those the scripts make, rebuilds that scene's
        // objects; the load made by Boot is the first to pass through it.
        SceneManager.sceneLoaded += (scene, mode) => Load(scene.name);
        SceneManager.LoadScene(firstScene);
        // Program reads Scenes.Menu as soon as Boot returns, so it relies on the load being
        // handled by the end of this frame.
        Engine.Frame();
    }

    static void Load(string scene)
    {
        // All three are cleared first, so no holder of the previous scene is left behind; a name
        // matching none of the four leaves them all null, and so does LoadingScene, whose builder
        // sets no holder. Names must match exactly, "Mission Select" with its space.
        Menu = null;
        MissionSelect = null;
        Game = null;
        if (scene == "Menu") BuildMenu();
        else if (scene == "Mission Select") BuildMissionSelect();
        else if (scene == "LoadingScene") BuildLoading();
        else if (scene == "Game") BuildGame();
    }

    /// <summary>
    /// Callers add components after this returns, so an object made inactive here lets them set
    /// fields before the components wake on SetActive(true). The position is an offset from the
    /// parent: a parent at (100, 0, 0) and an offset of (0, 0, 5) give (100, 0, 5).
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null, Vector3 position = default)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.position = (parent != null ? parent.transform.position : Vector3.zero) + position;
        if (tag != null) g.tag = tag;
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent = null, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Passing active as false is how callers fill a component's fields before it wakes.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// An axis-aligned cube with sides of length size, always active; Trigger deactivates it
    /// afterwards.
    /// </summary>
    static BoxCollider Box(string name, GameObject parent = null, string tag = null, Vector3 position = default, float size = 1)
    {
        BoxCollider box = Obj(name, parent, true, tag, position).AddComponent<BoxCollider>();
        box.size = new Vector3(size, size, size);
        return box;
    }

    /// <summary>
    /// Several tweens can share one object and are told apart by id, as on Quit Panel and Blackout;
    /// a listener is added only when one is given.
    /// </summary>
    static DOTweenAnimation Tween(GameObject g, string id, float duration, UnityEngine.Events.UnityAction onComplete = null)
    {
        DOTweenAnimation tween = g.AddComponent<DOTweenAnimation>();
        tween.id = id;
        tween.duration = duration;
        if (onComplete != null) tween.onComplete.AddListener(onComplete);
        return tween;
    }

    // Private fields the scene sets through the inspector.
    static void Serialized(object target, string field, object value)
    {
        // Takes any value as object, as Enemy uses it for both a Transform and a bool; only
        // non-public instance fields are searched, by exact name.
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    static void BuildMenu()
    {
        Menu = new MenuScene();
        // The same Text is given to MenuManager and MenuAds, so either one writes the single label
        // that Program prints as cash.
        Menu.cash = Label("Cash Text");
        Menu.manager = Add<MenuManager>("Menu Manager");
        Menu.manager.currentCashText = Menu.cash;
        Menu.manager.game1Link = "https://example.com/game1";
        Menu.manager.game2Link = "https://example.com/game2";
        Menu.manager.rateUsLink = "https://example.com/rate";
        Menu.manager.moreByUsLink = "https://example.com/more";
        Menu.manager.privacyLink = "https://example.com/privacy";

        MenuSettingsManager settings = Menu.settings = Add<MenuSettingsManager>("Menu Settings");
        settings.blurMat = new Material();
        settings.speedToBlur = settings.speedToUnBlur = 2;
        settings.blurBG = Add<Image>("Blur Background");
        GameObject quitPanel = Obj("Quit Panel");
        // Both quit-box tweens are on Quit Panel: the show tween is kept in the holder, and the
        // hide tween goes to the settings script.
        Menu.showQuitBox = Tween(quitPanel, "Show Quit Box", 0.5f);
        settings.quitPanelAnimation = Tween(quitPanel, "Hide Quit Box", 0.5f);
        settings.recommendedSettingsText = Label("Recommended Settings");
        settings.soundLevel = Add<Image>("Sound Level");
        settings.musicLevel = Add<Image>("Music Level");
        settings.lowBtn = Add<Toggle>("Low");
        settings.mediumBtn = Add<Toggle>("Medium");
        settings.highBtn = Add<Toggle>("High");

        Menu.ads = Add<MenuAds>("Menu Ads");
        Menu.ads.adsNotAvailable = Add<Animator>("No Ads Popup");
        Menu.ads.currentCashAvail = Menu.cash;

        // Made inactive so the ID fields below are set before the component wakes; SetActive(true)
        // then wakes it with them filled.
        GambitADS networks = Add<GambitADS>("Ads", null, false);
        networks.unityID = "unity-game-id";
        networks.admobBannerID = "admob-banner-id";
        networks.admobInterID = "admob-interstitial-id";
        networks.heyzapId = "heyzap-id";
        networks.vungleAppID = "vungle-app-id";
        networks.vunglePlacementID = "vungle-placement-id";
        networks.gameObject.SetActive(true);

        // Same pattern as the ads object: the Text is on the object before the typewriter
        // component wakes at SetActive(true).
        GameObject title = Obj("Title", null, false);
        title.AddComponent<Text>().text = "Break out.";
        Menu.title = title.AddComponent<MyTypeWriterEffect>();
        Menu.title.waitBeforeStartTyping = 1;
        Menu.title.waitAfterEachCharacter = 0.1f;
        title.SetActive(true);
    }

    static void BuildMissionSelect()
    {
        MissionSelect = new MissionSelectScene();
        MissionSelectManager manager = MissionSelect.manager = Add<MissionSelectManager>("Mission Select Manager");
        // Size 11 with index 0 left null, so level N sits at index N, from 1 to 10.
        manager.levelButtons = new Button[11];
        manager.levelUnlockedSprites = new Sprite[11];
        manager.levelLockedSprites = new Sprite[11];
        for (int i = 1; i <= 10; i++)
        {
            manager.levelButtons[i] = Add<Button>("Level " + i);
            manager.levelButtons[i].gameObject.AddComponent<Image>();
            // The Lock is each button's only child, so GetChild(0) reaches it; the sprites' names
            // show which sprite a button currently has.
            Obj("Lock", manager.levelButtons[i].gameObject);
            manager.levelUnlockedSprites[i] = new Sprite { name = "Level " + i + " Unlocked" };
            manager.levelLockedSprites[i] = new Sprite { name = "Level " + i + " Locked" };
        }
        GameObject blackout = Obj("Blackout");
        // When either one-second tween finishes, it calls its manager method, GotoGame or
        // GotoMenu; the manager holds only the game one as its blackout.
        MissionSelect.blackoutGotoGame = Tween(blackout, "Black out Goto Game", 1, manager.GotoGame);
        MissionSelect.blackoutGotoMenu = Tween(blackout, "Black out Goto Menu", 1, manager.GotoMenu);
        manager.blackout = MissionSelect.blackoutGotoGame;
        Add<MissionSelectAds>("Mission Select Ads");
    }

    static void BuildLoading()
    {
        LoadingScript loading = Add<LoadingScript>("Loading");
        // The five-second bar plays by itself and calls GotoGame when done; this scene keeps no
        // holder, so a driver can only wait it out.
        Tween(loading.gameObject, "Loading Bar", 5, loading.GotoGame).autoPlay = true;
        Add<LoadingAds>("Loading Ads");
    }

    static void BuildGame()
    {
        GameScene s = Game = new GameScene();
        GameplayManager gm = s.manager = Add<GameplayManager>("Gameplay Manager");
        gm.cameraControllerRig = Add<CameraController>("Camera Rig");
        // The index is the mission number, 0 to 10. Spawn points are 100 apart along x, each
        // complete spot 40 further in z, so mission 1 spawns at (100, 0, 0) and completes at (100,
        // 0, 40).
        gm.playerSpawnPoints = new Transform[11];
        gm.missionCompleteSpots = new Transform[11];
        for (int i = 0; i <= 10; i++)
        {
            gm.playerSpawnPoints[i] = Obj("Spawn " + i, null, true, null, new Vector3(i * 100, 0, 0)).transform;
            gm.missionCompleteSpots[i] = Obj("Complete Spot " + i, null, true, null, new Vector3(i * 100, 0, 40)).transform;
        }
        // The panels start hidden, and each label made under one of them is hidden with it.
        gm.MissionCompletePanel = Add<Animator>("Mission Complete Panel", null, false);
        gm.timeLeft = Label("Time Taken", gm.MissionCompletePanel.gameObject);
        gm.FailPanel = Add<Animator>("Fail Panel", null, false);
        gm.failedReason = Label("Failed Reason", gm.FailPanel.gameObject);
        gm.PausePanel = Add<Animator>("Pause Panel", null, false);
        gm.controlButtons = Add<Animator>("Control Buttons");
        gm.handTutorial = Obj("Hand Tutorial");
        gm.coverSpotEffect = Obj("Thermal Camo");

        GameplaySettingsManager settings = s.settings = Add<GameplaySettingsManager>("Gameplay Settings");
        settings.recommendedSettingsText = Label("Recommended Settings", gm.PausePanel.gameObject);
        settings.soundLevel = Add<Image>("Sound Level", gm.PausePanel.gameObject);
        settings.musicLevel = Add<Image>("Music Level", gm.PausePanel.gameObject);
        settings.lowBtn = Add<Toggle>("Low", gm.PausePanel.gameObject);
        settings.mediumBtn = Add<Toggle>("Medium", gm.PausePanel.gameObject);
        settings.highBtn = Add<Toggle>("High", gm.PausePanel.gameObject);

        s.objectives = Add<ObjectivesScript>("Objectives");
        s.objectives.objectiveImage = Add<Animator>("Objective Banner");
        s.objectives.objectiveText = Label("Objective Text", s.objectives.objectiveImage.gameObject);
        Add<GameplayAds>("Gameplay Ads");
        Add<CursorLockHide>("Cursor");

        TimerScript timer = s.timer = Add<TimerScript>("Timer");
        // Indexed by mission like the spawn points, with index 0 unused: missions 1 and 2 get 180,
        // 3 to 5 get 240 and 6 to 10 get 300.
        timer.missionTimers = new float[] { 0, 180, 180, 240, 240, 240, 300, 300, 300, 300, 300 };
        timer.timeLockPick = 60;
        timer.levelTimer = Obj("Level Timer");
        timer.currentLevelTime = Label("Level Time", timer.levelTimer);
        // The lock-pick timer starts hidden; its text is a child, so it is shown and hidden with
        // it.
        timer.picklockTimer = Obj("Lock Pick Timer", null, false);
        timer.currentLockPickTime = Label("Lock Pick Time", timer.picklockTimer);
        timer.beepSound = timer.gameObject.AddComponent<AudioSource>();

        // Order matters: BuildMissionItems comes last because it reads the player, objectives and
        // hack box made by the earlier builders, and Enemy reads Game.manager, which is set above.
        BuildPlayer(s);
        BuildLockpick(s);
        BuildMinigames(s);
        BuildMissionItems(s);
    }

    static void BuildPlayer(GameScene s)
    {
        GameplayManager gm = s.manager;
        // Tagged Player so FindGameObjectWithTag("Player") finds it; the object is active, so each
        // component wakes as it is added, after those added before it.
        GameObject player = Obj("PLAYER", null, true, "Player");
        gm.playerCharacter = player.transform;
        player.AddComponent<Animator>();
        s.playerCollider = player.AddComponent<CapsuleCollider>();
        // With centre 0.94 and height 1.9, the capsule spans from −0.01 to 1.89 above the object's
        // origin; enemies use the same shape.
        s.playerCollider.center = new Vector3(0, 0.94f, 0);
        s.playerCollider.height = 1.9f;
        player.AddComponent<ThirdPersonCharacter>();
        player.AddComponent<ThirdPersonUserControl>();
        PlayerScript ps = s.player = player.AddComponent<PlayerScript>();
        PlayerControl pc = s.control = player.AddComponent<PlayerControl>();
        ps.health = 1;
        ps.convertedHealth = 0.25f;
        ps.health_UI = Add<Image>("Health Bar");
        // Offsets are added in world axes, and the player faces +z by default, so the hitbox 0.5
        // ahead in z sits in front of it.
        ps.hitArea = Box("HIT AREA PLAYER", player, null, new Vector3(0, 1, 0), 0.6f).gameObject;
        Box("Hitbox Player", player, null, new Vector3(0, 1.2f, 0.5f), 0.3f).gameObject.AddComponent<HitboxScript>();

        // The optional buttons start hidden under the one Controls parent.
        GameObject controls = pc.controlBtns = Obj("Controls");
        pc.crouchStandBtn = Add<TouchButtonSpriteAnimator>("Crouch Button", controls).gameObject;
        pc.walkRunBtn = Add<TouchButtonSpriteAnimator>("Run Button", controls).gameObject;
        pc.standBtnSprite = new Sprite { name = "Stand" };
        pc.crouchBtnSprite = new Sprite { name = "Crouch" };
        pc.walkBtnSprite = new Sprite { name = "Walk" };
        pc.runBtnSprite = new Sprite { name = "Run" };
        pc.movementStick = Obj("Movement Stick", controls);
        pc.whistleBtn = Obj("Whistle Button", controls, false);
        pc.assassinateBtn = Add<Button>("Assassinate Button", controls, false);
        pc.coverBtn = Obj("Cover Button", controls, false);
        pc.unlockCodeDoorBtn = Obj("Unlock Button", controls, false);
        pc.pickUpBtn = Obj("Pick Up Button", controls, false);
        pc.openDoorBtn = Obj("Open Door Button", controls, false);
        pc.level3CharacterCrossFail = Obj("Mission Failed Spotted Level 3", null, false);
        pc.level3DoorCrossFail = Obj("Level 3 Door Cross Fail");
    }

    static void BuildLockpick(GameScene s)
    {
        GameObject props = Obj("Elements And Props");
        ElementsAndPropsScript elements = props.AddComponent<ElementsAndPropsScript>();
        // Both scripts share the Props object, and the minigame's single Animator is given to
        // ElementsAndPropsScript and to the manager alike.
        AnalogLockpickScript lp = s.lockpick = props.AddComponent<AnalogLockpickScript>();
        lp.lockPickMinigame = Obj("Lock Pick Minigame", null, false);
        elements.analogDoorLockPickMinigame = s.manager.analogDoorMinigameAnimator = lp.lockPickMinigame.AddComponent<Animator>();
        lp.leftRightLockpickMovementAnimator = Add<Animator>("Left Right Pick", lp.lockPickMinigame);
        Tween(lp.leftRightLockpickMovementAnimator.gameObject, "Move Out Pick", 1);
        // The chain runs left-right, then up-down, then the head, so the head follows both
        // movements; everything sits under the minigame, which starts hidden.
        lp.updownLockpickMovementAnimator = Add<Animator>("Up Down Pick", lp.leftRightLockpickMovementAnimator.gameObject);
        s.lockpickHead = Box("Lockpick Head", lp.updownLockpickMovementAnimator.gameObject, null, default, 0.1f).gameObject.AddComponent<LockpickHead>();
        // The head is at the minigame's origin, the pin 0.5 above it and the wall 0.7, so the wall
        // lies beyond the pin.
        s.lockPin = Box("Lock Pin", lp.lockPickMinigame, null, new Vector3(0, 0.5f, 0), 0.1f);
        s.lockPin.gameObject.AddComponent<Animator>();
        s.wall = Box("Wall", lp.lockPickMinigame, null, new Vector3(0, 0.7f, 0), 0.1f);
        lp.tutorialHand = Obj("Tutorial Hand", lp.lockPickMinigame);
        // Three tries, with the text starting as "03" to match.
        lp.triesRemaining = 3;
        lp.triesRemainingText = Label("Tries Remaining", lp.lockPickMinigame, "03");
        lp.openDoorButton = Obj("Open Door Button", null, false);
        lp.targetEffectOpen = Obj("Target Effect");
        lp.lookTouchZone = Obj("Look Touch Zone");
    }

    static void BuildMinigames(GameScene s)
    {
        EnterCodeMinigameScript keypad = s.keypad = Add<EnterCodeMinigameScript>("Enter Code Box");
        keypad.gameObject.AddComponent<Animator>();
        keypad.codeInputText = Label("Code Input", keypad.gameObject);
        keypad.screenEffectsAnimator = Add<Animator>("Screen Effects", keypad.gameObject);
        // codesInHand is not allocated here, so EnterCodeMinigameScript must provide an array of
        // at least four entries.
        for (int i = 0; i < 4; i++) keypad.codesInHand[i] = Label("Code " + i, keypad.gameObject);
        keypad.triesRemainingText = Label("Tries Remaining", keypad.gameObject);
        keypad.totalRetries = 4;

        HackDoorScript hack = s.hackDoor = Add<HackDoorScript>("Hack Box");
        hack.gameObject.AddComponent<Animator>();
        // Five columns: column c has its target text and its button at index c − 1.
        hack.correctCodesTextFields = new Text[5];
        hack.hackButtons = new Button[5];
        for (int c = 1; c <= 5; c++)
        {
            hack.correctCodesTextFields[c - 1] = Label("Target " + c, hack.gameObject);
            for (int r = 1; r <= 5; r++)
                typeof(HackDoorScript).GetField("c" + c + "r" + r + "T").SetValue(hack, Label("Row " + r, hack.gameObject));
            Button button = hack.hackButtons[c - 1] = Add<Button>("Hack Button " + c, hack.gameObject);
            button.gameObject.AddComponent<Image>();
            Label("Label", button.gameObject, "Stop");
        }
    }

    static EnemyAIScript Enemy(string name, GameObject area, Vector3 position, Vector3 destination, params Vector3[] patrol)
    {
        // Made inactive so all fields are in place before the enemy wakes; it stays asleep until
        // ItemsEnabler or a script turns it on.
        GameObject g = Obj(name, area, false, null, position);
        // Turned to face −z, toward the spawn point. Offsets are added in world axes, so the
        // hitboxes at −0.5 z are in front of the enemy and the Assassinate spot at +1 z is behind
        // it.
        g.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
        g.AddComponent<Animator>();
        g.AddComponent<NavMeshAgent>();
        CapsuleCollider body = g.AddComponent<CapsuleCollider>();
        body.center = new Vector3(0, 0.94f, 0);
        body.height = 1.9f;
        EnemyAIScript enemy = g.AddComponent<EnemyAIScript>();
        enemy.healthDecrement = 0.25f;
        enemy.eye = Obj("Eye", g, true, null, new Vector3(0, 1.6f, 0)).transform;
        enemy.hitArea = enemy.bodyHitArea = Box("HIT AREA ENEMY", g, null, new Vector3(0, 1, 0), 0.6f).gameObject;
        enemy.hitBox1 = Box("Hitbox Enemy", g, null, new Vector3(0.3f, 1.2f, -0.5f), 0.3f).gameObject;
        enemy.hitBox2 = Box("Hitbox Enemy", g, null, new Vector3(-0.3f, 1.2f, -0.5f), 0.3f).gameObject;
        enemy.hitBox1.AddComponent<HitboxScript>();
        enemy.hitBox2.AddComponent<HitboxScript>();
        Obj("GameObject", g);
        Box("Assassinate Spot", g, "Assassinate", new Vector3(0, 0, 1));
        // The destination is a child of the area, not of the enemy, so it stays where it is put;
        // canDetect is true only for the name EnemyFight.
        Serialized(enemy, "destinationPoint", Obj(name + " Destination", area, true, null, destination).transform);
        Serialized(enemy, "canDetect", name == "EnemyFight");
        enemy.patrolPoints = new Transform[patrol.Length];
        for (int i = 0; i < patrol.Length; i++) enemy.patrolPoints[i] = Obj("Patrol Point", area, true, null, patrol[i]).transform;
        enemy.waitOnEachWaypoint = 1;
        // Game.manager must already be set, which BuildGame does before any enemy is made.
        enemy.onDeath.AddListener(Game.manager.CheckForEnemiesKilled);
        enemy.onDeath.AddListener(enemy.DisablePoliceDetection);
        return enemy;
    }

    static GameObject Trigger(string name, GameObject area, Vector3 position, string tag = null)
    {
        GameObject trigger = Box(name, area, tag, position).gameObject;
        trigger.SetActive(false);
        return trigger;
    }

    /// <summary>
    /// The items of every mission; ItemsEnabler turns on the selected mission's, which stand around
    /// its spawn point.
    /// </summary>
    static void BuildMissionItems(GameScene s)
    {
        GameplayManager gm = s.manager;
        PlayerScript ps = s.player;
        // All missions' items share this one area, placed at the spawn point of the mission
        // selected when the scene loads; for mission 1 it is at (100, 0, 0).
        GameObject area = Obj("Mission Area", null, true, null, gm.playerSpawnPoints[gameManager.selectedMission].position);

        // Mission 1: the prison door, locked, opened from either side.
        GameObject door = Obj("Prison Door", area, false, null, new Vector3(0, 0, 5));
        // In mission 1 the door is at (100, 0, 5), its outside side at z 4, one unit nearer the
        // spawn point, and its inside side at z 6.
        door.AddComponent<Animator>();
        GameObject outside = Box("Outside Openning Side", door, "Locked", new Vector3(0, 0, -1)).gameObject;
        GameObject inside = Box("Inside Openning Side", door, "Locked", new Vector3(0, 0, 1)).gameObject;
        s.doorOutside = outside.AddComponent<DoorsScript>();
        s.doorInside = inside.AddComponent<DoorsScript>();
        // Both sides hold both colliders, so either script can reach the other side, and both
        // start with the Locked tag.
        foreach (DoorsScript side in new[] { s.doorOutside, s.doorInside })
        {
            side.outsideCollider = outside;
            side.insideCollider = inside;
        }

        gm.missionCompleteTrigger = Trigger("Mission Complete Trigger", area, new Vector3(0, 0, 20), "Mission Complete");
        // Here and below, chained assignment makes one object serve several manager fields.
        gm.normalDoorToNextAreaTrigger = gm.level9FinishTrigger = Trigger("Exit Trigger", area, new Vector3(0, 0, 25), "Mission Complete");
        gm.enterDoorCodeTrigger = gm.enterCodeForMission8 = gm.mission10OpenGateTrigger = Trigger("Enter Door Code Trigger", area, new Vector3(5, 0, 0));
        gm.level7HackDoorTrigger = Trigger("Hack Door Minigame Trigger", area, new Vector3(-5, 0, 0));
        gm.cardPickupPoint = gm.cardPickupPointLvl6 = Trigger("Card Pickup Point", area, new Vector3(5, 0, 5));
        gm.keyUnlockTrigger = Trigger("Key Unlock Trigger", area, new Vector3(-5, 0, 5));
        gm.mission5LevelFailTrigger = Trigger("Mission 5 Fail Trigger", area, new Vector3(0, 0, -5));
        ps.level2FailPoint = Trigger("Mission Failed Spotted Level 2", area, new Vector3(0, 0, 10));
        GameObject cover = Trigger("Cover Spot", area, new Vector3(2, 0, 2), "Cover");
        gm.mission10EntranceGate = Add<Animator>("Entrance Gate", area).gameObject;
        // Kept for a driver, which passes them as the argument of trigger messages.
        s.missionCompleteTrigger = gm.missionCompleteTrigger.GetComponent<Collider>();
        s.codeTrigger = gm.enterDoorCodeTrigger.GetComponent<Collider>();
        s.hackTrigger = gm.level7HackDoorTrigger.GetComponent<Collider>();
        s.cardPickup = gm.cardPickupPoint.GetComponent<Collider>();
        s.keyDoor = gm.keyUnlockTrigger.GetComponent<Collider>();
        s.cover = cover.GetComponent<Collider>();

        // Guards: one to assassinate (missions 2, 5), one to call with the whistle (3, 4, 8), and
        // fighters (4 to 10), who patrol in missions 6 and 9.
        s.guard = Enemy("Enemy", area, new Vector3(0, 0, 5), new Vector3(0, 0, 5));
        s.whistleGuard = Enemy("Enemy", area, new Vector3(0, 0, 12), new Vector3(0, 0, 4));
        s.fighter = Enemy("EnemyFight", area, new Vector3(0, 0, 8), new Vector3(0, 0, 30), new Vector3(3, 0, 8), new Vector3(-3, 0, 8));
        s.secondFighter = Enemy("EnemyFight", area, new Vector3(10, 0, 8), new Vector3(10, 0, 30));
        // The guard is named Enemy, so Enemy set canDetect to false; this turns it on.
        Serialized(s.guard, "canDetect", true);

        GameObject camera = Add<Animator>("Security Camera", area, false).gameObject;
        // The detection box is 3 ahead in z of the camera, which starts hidden, so the box is
        // hidden with it.
        s.securityCamera = Box("Camera Detection", camera, null, new Vector3(0, 0, 3)).gameObject.AddComponent<CameraDetectionScript>();
        s.hackDoor.cctvCamera = s.hackDoor.cctvCameraLvl7 = camera;
        s.hackDoor.detectionTrigger = s.hackDoor.detectionTriggerLvl7 = s.securityCamera.gameObject;
        s.laser = Trigger("Laser", area, new Vector3(0, 0, 10)).AddComponent<LaserDetectionScript>();
        // Detection by the laser, like detection by the car, goes to the manager's
        // OnPlayerDetection.
        s.laser.onPlayerEnter.AddListener(gm.OnPlayerDetection);
        s.car = Add<SimpleEnemyCar>("Enemy Car", area, false);
        // Add takes no position, so the car is placed afterwards, 1 up and 20 ahead of the area.
        s.car.transform.position = area.transform.position + new Vector3(0, 1, 20);
        s.car.onPlayerDetected.AddListener(gm.OnPlayerDetection);
        s.officeTrigger = Trigger("Office Trigger", area, new Vector3(0, 0, -10)).AddComponent<TriggerGenericScript>();
        s.officeTrigger.actionBtn = Obj("Action Button", null, false);
        s.officeTrigger.onEnter.AddListener(s.objectives.SpecialMessageForMission6);

        // Each array lists what one mission turns on; an object may appear in several, like the
        // fighter in missions 4 and 6 to 10.
        ItemsEnabler items = Add<ItemsEnabler>("Items Enabler");
        GameObject guard = s.guard.gameObject, whistle = s.whistleGuard.gameObject, fighter = s.fighter.gameObject, second = s.secondFighter.gameObject;
        items.level1Items = new[] { door };
        items.level2Items = new[] { guard, ps.level2FailPoint };
        items.level3Items = new[] { whistle, cover };
        items.level4Items = new[] { fighter, whistle, cover, gm.level7HackDoorTrigger };
        items.level5Items = new[] { guard, camera, gm.level7HackDoorTrigger, gm.cardPickupPoint, gm.mission5LevelFailTrigger };
        items.level6Items = new[] { fighter, s.officeTrigger.gameObject, s.car.gameObject };
        items.level7Items = new[] { fighter, second, camera };
        items.level8Items = new[] { whistle, cover, fighter, gm.cardPickupPoint };
        items.level9Items = new[] { fighter, second, camera };
        items.level10Items = new[] { s.laser.gameObject, fighter, gm.cardPickupPoint };
    }
}
