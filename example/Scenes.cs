/*
 * Builds every scene in code. Register adds the menu and three levels to the Engine and limits
 * which physics layers may touch. Each scene builder makes the objects, fills the component
 * fields, and wires buttons and sliders to their handlers. Small helpers make a named object at a
 * local position and layer, and add triggers, sounds, buttons, and the repeated enemy, checkpoint
 * and pickup set-ups. Level builds all three levels, so they share one layout, and LevelCanvas
 * gives them their HUD and menus.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scene files: the build list, the layers and the objects, components,
/// inspector values and button wiring of the menu and the three levels.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The index is the layer number: Player 9, Enemy 10, Pickup 11, Hazard 12, ClimbDetector 13
    /// and ClimbWall 14, the numbers passed to Make below; slots 1 to 8 stay unnamed.
    /// </summary>
    static readonly string[] layers = { "Default", null, null, null, null, null, null, null, null, "Player", "Enemy", "Pickup", "Hazard", "ClimbDetector", "ClimbWall" };
    /// <summary>
    /// Each row is a pair of layers allowed to collide, and every other pair is ignored. So
    /// pickups, checkpoints, the secret area and the dumpster on layer 11 meet only the player, and
    /// the climb wall meets only the climb detector.
    /// </summary>
    static readonly int[,] touchingLayers = { { 9, 10 }, { 9, 11 }, { 9, 12 }, { 10, 10 }, { 10, 12 }, { 13, 14 }, { 0, 9 }, { 0, 10 } };

    public static void Register()
    {
        // The three levels share the Level builder, so each gets the same objects at the same
        // places.
        Engine.AddScene("MainMenu", Menu);
        Engine.AddScene("Level1", Level);
        Engine.AddScene("Level2", Level);
        Engine.AddScene("Level3", Level);
        // Copies the 15 names into the first slots of Engine.layerNames and leaves later slots as
        // they are.
        Array.Copy(layers, Engine.layerNames, layers.Length);
        // Every pair of the 32 layers is ignored first and the allowed pairs switched back on
        // after; running the loops the other way round would leave every pair ignored.
        for (int a = 0; a < 32; a++)
        {
            for (int b = 0; b < 32; b++)
            {
                Physics2D.IgnoreLayerCollision(a, b, true);
            }
        }
        for (int i = 0; i < touchingLayers.GetLength(0); i++)
        {
            Physics2D.IgnoreLayerCollision(touchingLayers[i, 0], touchingLayers[i, 1], false);
        }
    }

    static void Menu()
    {
        // Level adds no AudioOptions, so Host.Status finds one in a level only if this manager
        // outlives the menu scene.
        GameObject manager = Make("GameManager");
        manager.AddComponent<TotalProgressTracker>();
        manager.AddComponent<SetUIStateOnLoad>();
        manager.AddComponent<AudioOptions>().masterMixer = new AudioMixer { name = "MasterMixer" };
        manager.AddComponent<Singleton>();

        AudioSource menuMusic = Make("MainMenuMusic").AddComponent<AudioSource>();
        // The menu music is started here, while the scene is built, not by a script.
        menuMusic.Play();
        Menu_Music music = Make("Music").AddComponent<Menu_Music>();
        music.menuMusic = menuMusic;
        music.gameOverMusic = Make("End Game Sound").AddComponent<AudioSource>();
        GameObject clickSound = Make("ClickSound");
        clickSound.AddComponent<AudioSource>();
        // This single PlayAudioSource goes to every MenuButton below and to the menu's options
        // panel, so those buttons also play the click.
        PlayAudioSource click = clickSound.AddComponent<PlayAudioSource>();

        GameObject canvas = Make("Canvas");
        MainMenuUIState state = canvas.AddComponent<MainMenuUIState>();
        MainMenu mainMenu = canvas.AddComponent<MainMenu>();
        canvas.AddComponent<PlaySplashScreenOnStart>();

        state.mainMenu = Make("MainMenuPanel", canvas);
        MenuButton("Play", state.mainMenu, click, mainMenu.PlayGame);
        MenuButton("LevelSelect", state.mainMenu, click, mainMenu.LevelSelect);
        MenuButton("Options", state.mainMenu, click, mainMenu.Options);
        MenuButton("Credits", state.mainMenu, click, mainMenu.Credits);
        MenuButton("Quit", state.mainMenu, click, mainMenu.QuitGame);

        state.levelSelectMenu = Make("LevelSelectPanel", canvas);
        LevelSelect levelSelect = state.levelSelectMenu.AddComponent<LevelSelect>();
        // Each lambda passes its own level number, 1 to 3, to LoadLevel, and the button is also
        // stored on LevelSelect.
        levelSelect.level1 = MenuButton("Level1", state.levelSelectMenu, click, () => levelSelect.LoadLevel(1));
        levelSelect.level2 = MenuButton("Level2", state.levelSelectMenu, click, () => levelSelect.LoadLevel(2));
        levelSelect.level3 = MenuButton("Level3", state.levelSelectMenu, click, () => levelSelect.LoadLevel(3));
        MenuButton("LevelSelectBack", state.levelSelectMenu, click, levelSelect.BackButton);

        state.optionsMenu = Make("OptionsPanel", canvas);
        OptionsPanel(state.optionsMenu, click);

        state.creditsMenu = Make("CreditsPanel", canvas);
        CreditsMenu credits = state.creditsMenu.AddComponent<CreditsMenu>();
        state.creditsMenu.AddComponent<ScrollCredits>();
        state.creditsMenu.AddComponent<Animator>();
        MenuButton("CreditsBack", state.creditsMenu, click, credits.BackButton);

        state.dradaNorSplash = Make("DradaNorSplash", canvas);
        state.guildhallSplash = Make("GuildhallSplash", canvas);
        state.loadingScreen = Make("LoadingScreen", canvas);
        // One Hint text under LoadingScreen is shared by MainMenu and LevelSelect.
        mainMenu.loadingScreenHintText = Make("Hint", state.loadingScreen).AddComponent<Text>();
        levelSelect.loadingScreenHintText = mainMenu.loadingScreenHintText;
    }

    static void Level()
    {
        // The bullet and the cat fight are built as ordinary scene objects, then handed to
        // Engine.Template; ThrowTrash and both Fight components receive them below as bulletPrefab
        // and catFightObject.
        GameObject trashBullet = Make("TrashBullet");
        trashBullet.AddComponent<Rigidbody2D>();
        trashBullet.AddComponent<Collider2D>().size = new Vector2(0.2f, 0.2f);
        trashBullet.AddComponent<Trash>();
        Engine.Template(trashBullet);

        GameObject catFight = Make("CatFight");
        catFight.AddComponent<AnimateFight>();
        PlayAnimation playAnimation = catFight.AddComponent<PlayAnimation>();
        playAnimation.anim = catFight.AddComponent<Animation>();
        Engine.Template(catFight);

        // Penny sits on layer 9 (Player) at the origin, where Checkpoint1 also stands.
        GameObject penny = Make("Penny", null, 0, 0, 9);
        penny.AddComponent<Rigidbody2D>();
        penny.AddComponent<CapsuleCollider2D>();
        penny.AddComponent<SpriteRenderer>();
        penny.AddComponent<Animator>();
        Move move = penny.AddComponent<Move>();
        move.walkAudio = Sound("walkAudio");
        move.climbAudio = Sound("climbAudio");
        Hide hide = penny.AddComponent<Hide>();
        hide.jumpInBoxAudio = Sound("jumpInBoxAudio");
        hide.jumpOutOfBoxAudio = Sound("jumpOutOfBoxAudio");
        Hiss hiss = penny.AddComponent<Hiss>();
        penny.AddComponent<Teleport>().teleportAudio = Sound("teleportAudio");
        SpawnAtCheckpoint spawn = penny.AddComponent<SpawnAtCheckpoint>();
        spawn.touchCheckpointAudio = Sound("touchCheckpointAudio");
        penny.AddComponent<SetPennyAnimatorParams>();
        penny.AddComponent<SingleMotherOfThree>();
        AudioOnPickup pickupAudio = penny.AddComponent<AudioOnPickup>();
        pickupAudio.pickupTrashAudio = Sound("pickupTrashAudio");
        pickupAudio.pickupBabyAudio = Sound("pickupBabyAudio");
        penny.AddComponent<ThrowTrash>().bulletPrefab = trashBullet;
        penny.AddComponent<Lives>();
        // The baby and hiss sprites are Penny's children, named so Host.Status can find them with
        // GameObject.Find.
        Make("Baby1", penny).AddComponent<SpriteRenderer>();
        Make("Baby2", penny).AddComponent<SpriteRenderer>();
        Make("Baby3", penny).AddComponent<SpriteRenderer>();
        hiss.hissSprite = Make("HissSprite", penny).AddComponent<SpriteRenderer>();
        // A 0.5 by 0.5 trigger on layer 13, the only layer allowed to meet the ClimbWall on 14.
        Collider2D climbDetector = Trigger(Make("ClimbDetector", penny, 0, 0, 13), 0.5f, 0.5f);
        climbDetector.gameObject.AddComponent<SetClimbOnTrigger>();
        // The offset is in Penny's local space: with Penny at (0, 0) and scale 1, TrashYeeter's
        // world position is (1, 0.5).
        Make("TrashYeeter", penny, 1, 0.5f).AddComponent<TrashYeeter>();

        // Only the sleeper gets a ZZZ child; it and the officer have no patrol points, so their
        // PatrolPoint fields stay null.
        GameObject sleeper = Enemy("Sleeper", -4, null, null, true);
        sleeper.AddComponent<ChaseOnHiss>();
        sleeper.AddComponent<ShowZZZIfStatic>();
        // Patrol points are top-level objects, so they stay put while the enemy moves: the guard
        // walks between x 12 and 16, the cat between 40 and 46.
        Enemy("Guard", 14, Make("PointA", null, 12, 0), Make("PointB", null, 16, 0)).AddComponent<FleeOnHiss>();
        GameObject cat = Enemy("Cat", 40, Make("CatPointA", null, 40, 0), Make("CatPointB", null, 46, 0));
        cat.AddComponent<Cat>();
        // The cat and the officer share the one catFight template.
        cat.AddComponent<Fight>().catFightObject = catFight;
        GameObject officer = Enemy("Officer", 44, null, null);
        officer.AddComponent<AnimalControl>();
        officer.AddComponent<Fight>().catFightObject = catFight;

        // Checkpoint1 at x 0 starts as the current one; Checkpoint2 stands at x 22.
        spawn.currentCheckpoint = Checkpoint("Checkpoint1", 0);
        Checkpoint("Checkpoint2", 22);
        TrashPickup("Trash1", 3, 0);
        TrashPickup("Trash2", 24, 0);
        // Trash3 and the SecretArea both sit at (26, 9), above the 1 by 10 ClimbWall at (26, 5),
        // where BabyPickup2 also sits.
        TrashPickup("Trash3", 26, 9);
        BabyPickup("BabyPickup1", 5, 0);
        BabyPickup("BabyPickup2", 26, 5);
        BabyPickup("BabyPickup3", 30, 0);
        // SecretArea and Dumpster use layer 11 so that, by the collision table, they touch only
        // the player.
        SecretAreaCamera secretArea = Trigger(Make("SecretArea", null, 26, 9, 11), 2, 2).gameObject.AddComponent<SecretAreaCamera>();
        Dumpster dumpster = Trigger(Make("Dumpster", null, 34, 0, 11), 1, 1).gameObject.AddComponent<Dumpster>();
        dumpster.completeLevelAudio = Sound("completeLevelAudio");
        dumpster.gameCompleteAudio = Sound("gameCompleteAudio");

        // Box and both teleporters stay on layer 0 and get no collider here.
        Make("Box", null, 8, 0).AddComponent<Box>();
        Teleporter teleporterA = Teleporter("TeleporterA", 10);
        Teleporter teleporterB = Teleporter("TeleporterB", 20);
        // Each teleporter points at the other, so either leads to its partner.
        teleporterA.teleportsTo = teleporterB;
        teleporterB.teleportsTo = teleporterA;
        // The hazard at x 18 is on layer 12, which meets the player and enemies.
        Trigger(Make("Hazard", null, 18, 0, 12), 1, 1).gameObject.AddComponent<Hazard>().fallingAudio = Sound("fallingAudio");
        Trigger(Make("ClimbWall", null, 26, 5, 14), 1, 10);

        GameObject mainCamera = Make("Main Camera");
        // The camera and the virtual camera both start at orthographic size 5, which Host.Status
        // prints side by side; the vcam becomes the secret area's moveCamera.
        mainCamera.AddComponent<Camera>().orthographicSize = 5;
        mainCamera.AddComponent<PlayerCamera>();
        secretArea.moveCamera = Make("CM vcam1").AddComponent<CinemachineVirtualCamera>();
        secretArea.moveCamera.m_Lens.OrthographicSize = 5;
        GameObject level = Make("Level");
        level.AddComponent<Collectibles>();
        // EnemyTracker starts with an empty list, not null.
        level.AddComponent<EnemyTracker>().enemies = new List<Enemy>();

        LevelCanvas(hiss);
    }

    static void LevelCanvas(Hiss hiss)
    {
        GameObject canvas = Make("Canvas");
        GameUIState state = canvas.AddComponent<GameUIState>();
        CompleteLevel complete = canvas.AddComponent<CompleteLevel>();
        // Pause and GameUIState end up holding the same PauseMenu object, and CompleteLevel gets
        // references to the pause button, the pause menu, the use button and both end screens at
        // the bottom.
        Pause pause = canvas.AddComponent<Pause>();

        state.HUD = Make("HUD", canvas);
        TrashCounter counter = state.HUD.AddComponent<TrashCounter>();
        UseButton use = state.HUD.AddComponent<UseButton>();
        DisableHissButtonWhenHiding hissHider = state.HUD.AddComponent<DisableHissButtonWhenHiding>();
        // TrashCounter's fields hold the GameObjects; their Text components are added separately.
        counter.Text = Make("TrashText", state.HUD);
        counter.Text.AddComponent<Text>();
        counter.babiesText = Make("BabiesText", state.HUD);
        counter.babiesText.AddComponent<Text>();
        use.button = UIButton("Use", state.HUD, use.UseButtonClicked);
        // The five use-button sprites are named, so Host.Status can show which one the button
        // currently has.
        use.JumpInBoxImage = new Sprite { name = "JumpInBoxImage" };
        use.JumpOutOfBoxImage = new Sprite { name = "JumpOutOfBoxImage" };
        use.JumpInTeleporterImage = new Sprite { name = "JumpInTeleporterImage" };
        use.ClimbImage = new Sprite { name = "ClimbImage" };
        use.StopClimbImage = new Sprite { name = "StopClimbImage" };
        hissHider.hissButton = UIButton("Hiss", state.HUD, hiss.HissButtonPressed);
        pause.PauseButton = UIButton("Pause", state.HUD, pause.PauseGame).gameObject;
        // The virtual joystick and its Stick child get no components here.
        Make("Stick", Make("P_VirtualJoystick", state.HUD));

        state.pauseMenu = pause.PauseMenu = Make("PauseMenu", canvas);
        // Level canvas buttons use UIButton, not MenuButton, so none of them plays a click.
        UIButton("Resume", state.pauseMenu, pause.ResumeGame);
        UIButton("Options", state.pauseMenu, pause.Options);
        UIButton("MainMenu", state.pauseMenu, pause.MainMenu);
        // Made without a handler, because the handler lives on a RestartLevel component on this
        // same button, which exists only once UIButton returns.
        Button restart = UIButton("Restart", state.pauseMenu, null);
        RestartLevel restartLevel = restart.gameObject.AddComponent<RestartLevel>();
        restart.onClick.AddListener(restartLevel.RestartLevelButton);
        UIButton("Quit", state.pauseMenu, pause.QuitGame);

        state.optionsMenu = Make("OptionsMenu", canvas);
        // A null click makes this options panel's back button silent.
        OptionsPanel(state.optionsMenu, null);

        state.levelCompleteScreen = Make("LevelCompleteScreen", canvas);
        LevelCompleteMenu levelComplete = state.levelCompleteScreen.AddComponent<LevelCompleteMenu>();
        Make("Level Complete Text", state.levelCompleteScreen).AddComponent<Text>();
        levelComplete.trashText = Make("LC_TrashText", state.levelCompleteScreen).AddComponent<Text>();
        levelComplete.baby1 = Make("LC_Baby1", state.levelCompleteScreen).AddComponent<Image>();
        levelComplete.baby2 = Make("LC_Baby2", state.levelCompleteScreen).AddComponent<Image>();
        levelComplete.baby3 = Make("LC_Baby3", state.levelCompleteScreen).AddComponent<Image>();
        levelComplete.nextLevelButton = UIButton("NextLevel", state.levelCompleteScreen, complete.LoadNextLevel).gameObject;
        levelComplete.creditsButton = UIButton("Credits", state.levelCompleteScreen, complete.Credits).gameObject;
        UIButton("MainMenu", state.levelCompleteScreen, complete.MainMenu);
        UIButton("LevelSelect", state.levelCompleteScreen, complete.LevelSelect);
        UIButton("Restart", state.levelCompleteScreen, complete.RestartLevel);
        UIButton("Quit", state.levelCompleteScreen, complete.QuitGame);

        state.gameCompleteScreen = Make("GameCompleteScreen", canvas);
        GameCompleteScreen gameComplete = state.gameCompleteScreen.AddComponent<GameCompleteScreen>();
        Make("GC_TrashText", state.gameCompleteScreen).AddComponent<Text>();
        Make("GC_BabyText", state.gameCompleteScreen).AddComponent<Text>();
        // The twelve icons are made in iconNames order and assigned three at a time, so icons[0]
        // is bb1 and icons[11] is trash100.
        GameObject[] icons = new GameObject[12];
        string[] iconNames = { "bb1", "bb2", "bb3", "bb4", "bb5", "bb6", "bb7", "bb8", "bb9", "trash33", "trash66", "trash100" };
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i] = Make(iconNames[i], state.gameCompleteScreen);
            icons[i].AddComponent<Image>();
        }
        (gameComplete.bb1, gameComplete.bb2, gameComplete.bb3) = (icons[0], icons[1], icons[2]);
        (gameComplete.bb4, gameComplete.bb5, gameComplete.bb6) = (icons[3], icons[4], icons[5]);
        (gameComplete.bb7, gameComplete.bb8, gameComplete.bb9) = (icons[6], icons[7], icons[8]);
        (gameComplete.trash33, gameComplete.trash66, gameComplete.trash100) = (icons[9], icons[10], icons[11]);
        UIButton("Credits", state.gameCompleteScreen, complete.Credits);
        UIButton("MainMenu", state.gameCompleteScreen, complete.MainMenu);

        // This LoadingScreen and its Hint belong to CompleteLevel, not to GameUIState.
        complete.loadingScreen = Make("LoadingScreen", canvas);
        complete.loadingScreenHintText = Make("Hint", complete.loadingScreen).AddComponent<Text>();
        complete.PauseButton = pause.PauseButton;
        complete.PauseMenu = pause.PauseMenu;
        complete.HideButton = use.button.gameObject;
        complete.LevelCompleteScreen = state.levelCompleteScreen;
        complete.gameCompleteScreen = state.gameCompleteScreen;
    }

    static void OptionsPanel(GameObject panel, PlayAudioSource click)
    {
        OptionsMenu options = panel.AddComponent<OptionsMenu>();
        options.musicSlider = Make("MusicSlider", panel).AddComponent<Slider>();
        // Host's slide command sets a slider's value and then invokes this event, which reaches
        // the OptionsMenu setter.
        options.musicSlider.onValueChanged.AddListener(options.SetMusicVolume);
        options.sfxSlider = Make("SfxSlider", panel).AddComponent<Slider>();
        options.sfxSlider.onValueChanged.AddListener(options.SetSFXVolume);
        MenuButton("OptionsBack", panel, click, options.BackButton);
    }

    /// <summary>
    /// x and y are local to the parent, or world coordinates when there is none; layer defaults to
    /// 0 (Default).
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, int layer = 0)
    {
        GameObject made = new GameObject(name) { layer = layer };
        made.transform.SetParent(parent ? parent.transform : null);
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    /// <summary>
    /// Returns the collider, so callers reach the object through collider.gameObject to add the
    /// behaviour that uses the trigger.
    /// </summary>
    static Collider2D Trigger(GameObject owner, float width, float height)
    {
        Collider2D collider = owner.AddComponent<Collider2D>();
        collider.isTrigger = true;
        collider.size = new Vector2(width, height);
        return collider;
    }

    // Each sound is its own object under Sounds, named after the field it fills.
    static AudioSource Sound(string field)
    {
        // The first sound of a scene creates the Sounds root, and later calls find it by name, so
        // every sound in the scene shares one parent.
        GameObject sounds = GameObject.Find("Sounds") ?? Make("Sounds");
        return Make(field, sounds).AddComponent<AudioSource>();
    }

    static Button UIButton(string name, GameObject parent, Action onClick)
    {
        GameObject made = Make(name, parent);
        made.AddComponent<Image>();
        Button button = made.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    // Menu buttons also play the click sound.
    static Button MenuButton(string name, GameObject parent, PlayAudioSource click, Action onClick)
    {
        Button button = UIButton(name, parent, onClick);
        // With a null click (the level options panel) the button runs only onClick.
        if (click)
        {
            button.onClick.AddListener(click.PlaySelf);
        }
        return button;
    }

    static GameObject Enemy(string name, float x, GameObject pointA, GameObject pointB, bool sleeps = false)
    {
        // Layer 10, which may collide with the player, other enemies, hazards and Default.
        GameObject enemy = Make(name, null, x, 0, 10);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<CapsuleCollider2D>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<Enemy>();
        Patrol patrol = enemy.AddComponent<Patrol>();
        patrol.optionalPatrolPointA = pointA ? pointA.AddComponent<PatrolPoint>() : null;
        patrol.optionalPatrolPointB = pointB ? pointB.AddComponent<PatrolPoint>() : null;
        // Prefixing the enemy's name, as in Guard.beginChasingAudio, keeps each enemy's sounds
        // apart in Host.Status's playing list.
        patrol.beginChasingAudio = Sound(name + ".beginChasingAudio");
        patrol.beginFleeingAudio = Sound(name + ".beginFleeingAudio");
        patrol.sleepingAudio = Sound(name + ".sleepingAudio");
        patrol.movingAudio = Sound(name + ".movingAudio");
        if (sleeps)
        {
            // Made before Exclamation so it is child 0, the child Host.Status checks.
            Make("ZZZ", enemy);
        }
        GameObject exclamation = Make("Exclamation", enemy);
        exclamation.AddComponent<SpriteRenderer>();
        exclamation.AddComponent<ExclamationAnim>();
        return enemy;
    }

    static SpawnPoint Checkpoint(string name, float x)
    {
        // Checkpoints are 1 by 1 triggers on the Pickup layer, so only the player meets them.
        GameObject checkpoint = Make(name, null, x, 0, 11);
        Trigger(checkpoint, 1, 1);
        checkpoint.AddComponent<SpriteRenderer>();
        SpawnPoint spawnPoint = checkpoint.AddComponent<SpawnPoint>();
        spawnPoint.currentCheckpointSprite = new Sprite { name = "currentCheckpointSprite" };
        spawnPoint.notCurrentCheckpointSprite = new Sprite { name = "notCurrentCheckpointSprite" };
        return spawnPoint;
    }

    static void TrashPickup(string name, float x, float y)
    {
        GameObject trash = Make(name, null, x, y, 11);
        Trigger(trash, 0.5f, 0.5f);
        trash.AddComponent<SpriteRenderer>();
        trash.AddComponent<Collectible>();
        trash.AddComponent<Spin>();
    }

    static void BabyPickup(string name, float x, float y)
    {
        GameObject baby = Make(name, null, x, y, 11);
        Trigger(baby, 1, 1);
        baby.AddComponent<SpriteRenderer>();
        // Named after the pickup, e.g. BabyPickup1.cryingAudio.
        baby.AddComponent<PennyBaby>().cryingAudio = Sound(name + ".cryingAudio");
        baby.AddComponent<BabyAnimation>();
    }

    static Teleporter Teleporter(string name, float x)
    {
        GameObject teleporter = Make(name, null, x, 0);
        Make("WaterSploosh", teleporter).AddComponent<ParticleSystem>();
        // Returned so the caller can link the pair through teleportsTo.
        return teleporter.AddComponent<Teleporter>();
    }
}
