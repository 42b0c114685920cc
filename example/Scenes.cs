// Does Unity's part for the scenes: MainMenu and Level1..Level3, made in code as the editor would
// make them, with blank placeholders for art. Layout (world units, 108 screen pixels each, the
// level camera centred): see README.
using System;
using System.Collections.Generic;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // The current scene's UI buttons, by name.
    public static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    public const int TriggerLayer = 8;

    public static void Register()
    {
        SceneManager.AddScene("MainMenu", MainMenu);
        for (int level = 1; level <= 3; level++)
        {
            int n = level;
            SceneManager.AddScene("Level" + n, () => Level(n));
        }
    }

    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, int layer = 0, string tag = "Untagged")
    {
        GameObject gameObject = new GameObject(name) { layer = layer, tag = tag };
        gameObject.transform.position = new Vector3(x, y, 0);
        if (parent) gameObject.transform.SetParent(parent.transform);
        return gameObject;
    }

    static T Add<T>(string name, float x = 0, float y = 0, GameObject parent = null) where T : Component, new() => Make(name, x, y, parent).AddComponent<T>();

    static GameObject Box(string name, float x, float y, float width, float height, int layer = 0)
    {
        GameObject box = Make(name, x, y, layer: layer);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        box.AddComponent<SpriteRenderer>();
        return box;
    }

    static AudioSource Sound(GameObject owner) => owner.AddComponent<AudioSource>();

    static Animator Transition()
    {
        Load load = Add<Load>("Transition");
        load._transitionAnimator = load.gameObject.AddComponent<Animator>();
        load.transitionTime = 1;
        return load._transitionAnimator;
    }

    static FadeMainMenuPanel Panel(Animator cameraAnimator)
    {
        FadeMainMenuPanel panel = Add<FadeMainMenuPanel>("Panel");
        panel._panelMaterial = new Material();
        panel._animator = panel.gameObject.AddComponent<Animator>();
        panel.cameraAnimator = cameraAnimator;
        panel._fadeValue = -10;
        panel.enableWithMenu = new[] { Make("PanelText", parent: panel.gameObject) };
        return panel;
    }

    // Portals at x -4, 0 and 4; a level's label opens the next level's portal.
    static void MainMenu()
    {
        buttons.Clear();
        GameObject camera = Make("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        Animator cameraAnimator = camera.AddComponent<Animator>();
        FadeMainMenuPanel panel = Panel(cameraAnimator);
        buttons["panel"] = panel.FadeController;
        CameraDrag drag = camera.AddComponent<CameraDrag>();
        drag.dragSpeed = 20;
        drag.reactivity = 0.2f;
        drag._dragoAudio = Sound(camera);
        drag._fadeMainMenuPanel = panel;
        Add<ButtonHilighted>("PanelButton");

        Make("Title", tag: "Title").AddComponent<Animator>();
        Add<FirstScreenController>("FirstScreen");
        MaskEnabler titleMask = Add<MaskEnabler>("TitleMask");
        titleMask.mask = titleMask.gameObject.AddComponent<Mask>();
        titleMask.m = new Material();
        titleMask.shade = 1;
        Make("EventSystem", tag: "EventSystem").AddComponent<DontDestroy>();
        MusicController music = Add<MusicController>("Music");
        music.music = Sound(music.gameObject);
        Animator transition = Transition();

        GameObject portals = Make("Portals");
        List<GameObject> portal = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject door = Make("Portal" + (i + 1), 4 * i - 4, 0, portals, 5);
            door.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
            door.GetComponent<BoxCollider>().enabled = i == 0;
            door.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, i == 0 ? 1 : 0.3f);
            SceneRepository repository = door.AddComponent<SceneRepository>();
            repository._transitionAnimator = transition;
            repository.transitionTime = 1;
            repository._selectAudio = Sound(door);
            repository._launchAudio = Sound(door);
            repository.musicController = music;
            portal.Add(door);
        }
        CollectiblesController collectibles = Add<CollectiblesController>("Collectibles");
        collectibles.levelTags = new[] { "Collectibles1", "Collectibles2", "Collectibles3" };
        for (int i = 0; i < 3; i++)
        {
            MenuCollectibleCount label = Add<MenuCollectibleCount>("Count" + (i + 1), 4 * i - 4, -2);
            label.textMesh = label.gameObject.AddComponent<TMP_Text>();
            label.text = " runes";
            label.levelIndex = i;
            label.collectiblesController = collectibles;
            label.portalSprite = portal[Math.Min(i + 1, 2)].GetComponent<SpriteRenderer>();
            label.portalCollider = portal[Math.Min(i + 1, 2)].GetComponent<BoxCollider>();
        }
        EndMessage end = Add<EndMessage>("EndMessage");
        end.endMessageAnimator = end.gameObject.AddComponent<Animator>();
    }

    // Walls round the screen, a fragile wall across x 0, the player at (-3, -2), a rune at
    // (-3, 0.5), a checkpoint at (2, 0.5), a death zone at (3, -3.5), the door at (6, 0.5).
    // Triggers sit on a layer that the aim does not bounce off.
    static void Level(int n)
    {
        buttons.Clear();
        GameObject camera = Make("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<AdaptativeResolution>();
        Animator transition = Transition();
        BackMenu back = transition.gameObject.AddComponent<BackMenu>();
        back._transitionAnimator = transition;
        back.transitionTime = 1;
        back._selectAudio = Sound(back.gameObject);
        back._launchAudio = Sound(back.gameObject);
        back.DeathTitle = Make("DeathTitle");
        back.DeathTitle.SetActive(false);

        ScreenShake shake = Add<ScreenShake>("ScreenShakeManager");
        for (int i = 0; i < 3; i++)
        {
            GameObject virtualCamera = Make("VirtualCamera" + i);
            virtualCamera.AddComponent<CinemachineBasicMultiChannelPerlin>();
            shake._cam.Add(virtualCamera.AddComponent<CinemachineVirtualCamera>());
        }
        Joystick joystick = Add<Joystick>("Joystick");
        joystick.gameObject.SetActive(false); // shown when the pause menu closes
        GameManager manager = Add<GameManager>("GameManager");
        manager._joystick = joystick.gameObject;
        manager._virtualCams = shake._cam;
        manager._screenShake = shake;

        GameObject counter = Make("CollectblesCount" + n, tag: "Collectibles" + n);
        CollectibleCount count = counter.AddComponent<CollectibleCount>();
        count.textMesh = counter.AddComponent<TMP_Text>();
        count.text = " runes";
        counter.AddComponent<DontDestroyCollectibles>();
        LevelFinished finished = counter.AddComponent<LevelFinished>();

        Box("Wall", 0, 5, 20, 1);
        Box("Wall", 0, -5, 20, 1);
        Box("Wall", -9.5f, 0, 1, 10);
        Box("Wall", 9.5f, 0, 1, 10);
        GameObject fragile = Box("FragileWall", 0, 0, 1, 9);
        fragile.AddComponent<FragileWall>();
        Make("Crack", parent: fragile).AddComponent<ParticleSystem>();
        Make("Break", parent: fragile).AddComponent<ParticleSystem>();

        GameObject spawn = Make("RespawnPoint", -3, -2);
        GameObject player = Make("Player", -3, -2, layer: 7);
        GameObject playerIn = Make("PlayerIn", parent: player), playerOut = Make("PlayerOut", parent: player);
        LineRenderer line = player.AddComponent<LineRenderer>();
        Reflect reflect = player.AddComponent<Reflect>();
        reflect.lm = 1;
        reflect.radius = 0.3f;
        reflect.maxDistance = 8;
        reflect._unitsPerSecond = 6;
        reflect._movementCurve = AnimationCurve.Linear(0, 0, 1, 1);
        reflect.lr = line;
        reflect._playerIn = playerIn;
        reflect._playerOut = playerOut;
        ReflectTest2 spaceAim = player.AddComponent<ReflectTest2>();
        spaceAim.lm = 1;
        spaceAim.radius = 0.3f;
        spaceAim._unitsPerSecond = 6;
        spaceAim._movementCurve = AnimationCurve.Linear(0, 0, 1, 1);
        spaceAim.lr = Make("SpaceAimLine", parent: player).AddComponent<LineRenderer>();

        PlayerFXManager fx = player.AddComponent<PlayerFXManager>();
        fx.reflect = reflect;
        GameObject canalisation = Make("Canalisation", parent: player);
        canalisation.SetActive(false);
        Engine.Set(fx, "_canalisationParticle", canalisation);
        for (int i = 0; i < 5; i++) Make("Particles" + i, parent: player).AddComponent<ParticleSystem>();
        foreach (string sound in new[] { "charge", "chargeLoop", "startDash", "dash" }) Engine.Set(fx, sound, Sound(player));
        PlayerCollisionController collision = player.AddComponent<PlayerCollisionController>();
        collision._player = new[] { player };
        collision._layerMask = 1 | 1 << TriggerLayer;
        collision._screenShake = shake;
        collision._fragileWallAudio = Sound(player);
        Respawn respawn = player.AddComponent<Respawn>();
        respawn._acutalRespawnPoint = spawn;
        player.AddComponent<MouseConfiner>().radius = 2;
        player.AddComponent<PlayerLookAt>().joystick = joystick;
        player.AddComponent<PlayerAnimations>();

        RuneIndicatorController runes = Add<RuneIndicatorController>("RuneIndicator");
        runes.collectibleCount = count;
        runes.backMenu = back;
        for (int i = 0; i < 6; i++)
        {
            RuneRandomRotation orbit = Add<RuneRandomRotation>("Orbit" + i, -2, -2, player);
            orbit.player = player;
            orbit.gameObject.AddComponent<Animator>();
            orbit.gameObject.SetActive(false);
            runes.runeRandomRotation.Add(orbit);
        }
        PlayerAnimationManager animation = player.AddComponent<PlayerAnimationManager>();
        animation._sprite = new[] { playerIn.AddComponent<SpriteRenderer>(), playerOut.AddComponent<SpriteRenderer>() };
        animation._playerIn = playerIn;
        animation._playerOut = playerOut;
        animation._respawn = respawn;
        animation._trail = player.AddComponent<TrailRenderer>();
        animation._spawnAudio = Sound(player);
        animation._respawnAudio = Sound(player);
        animation.switchAnimator = transition;
        animation.runeIndicatorController = runes;

        GameObject rune = Box("Rune", -3, 0.5f, 1, 1, TriggerLayer);
        CollectRune collect = rune.AddComponent<CollectRune>();
        collect._onCollision.AddListener(() => count.SetCount(1));
        collect._onCollision.AddListener(runes.Controller);
        collect._onCollision.AddListener(fx.RuneFX);
        collect._onCollision.AddListener(animation.PlayerBump);
        collect._onCollision.AddListener(() => rune.SetActive(false));
        Checkpoint checkpoint = Box("Checkpoint", 2, 0.5f, 1, 1, TriggerLayer).AddComponent<Checkpoint>();
        checkpoint.checkpoint = spawn;
        checkpoint.spawnPosition = checkpoint.gameObject;
        checkpoint._onCollision.AddListener(checkpoint.ChangeSpawnPosition);
        Box("DeathZone", 3, -3.5f, 3, 1, TriggerLayer).AddComponent<DeathZone>()._onCollision.AddListener(animation.playerIsDead);

        BadRune badRune = Add<BadRune>("BadRune", 6, 3);
        badRune._fireRate = 2;
        badRune._badRune = Make("BadRuneSprite", 6, 3, badRune.gameObject);
        badRune._loadingAudio = Sound(badRune.gameObject);
        badRune._shotAudio = Sound(badRune.gameObject);
        GameObject shot = Make("Shot", 6, 3, badRune.gameObject);
        badRune._particle = shot.AddComponent<ParticleSystem>();
        shot.AddComponent<DeathZone>()._onCollision.AddListener(animation.playerIsDead);
        Add<LookAtPlayer>("Eye", -6, 3)._player = player;

        OpenDoor door = Box("Door", 6, 0.5f, 1, 1, TriggerLayer).AddComponent<OpenDoor>();
        door._activationAudio = Sound(door.gameObject);
        Engine.Set(door, "_explosionParticle", door.gameObject.AddComponent<ParticleSystem>());
        door.onEndTime.AddListener(finished.SetLevelState);
        door.onEndTime.AddListener(animation.PlayerIsFading);
        door.onEndTime.AddListener(() => animation.LevelIsFinish(true));
        door.onEndTime.AddListener(animation.LaunchReturnToMenu);

        FadePanel pause = Add<FadePanel>("Pause");
        pause.image = pause.gameObject.AddComponent<Image>();
        pause.mat = new Material();
        pause._reflect = reflect;
        pause._playerLineRenderer = line;
        pause._joystick = joystick.gameObject;
        pause.transitionTime = 0.5f;
        pause._audioAnimator = pause.gameObject.AddComponent<Animator>();
        GameObject pauseMenu = Make("PauseMenu", parent: pause.gameObject);
        pauseMenu.AddComponent<OnOffAnimator>().animator = pauseMenu.AddComponent<Animator>();
        pauseMenu.SetActive(false);
        pause.menuObjects = new[] { pauseMenu };
        pause.setActiveObj = Make("PauseBackground", parent: pause.gameObject);
        pause.setActiveObj.SetActive(false);
        buttons["pause"] = () => { pause.Toggle(true); manager.StopTime(); };
        buttons["resume"] = () => { pause.Toggle(false); manager.ActiveTime(); };
        buttons["menu"] = () => { manager.ActiveTime(); back.loadScene(); };
        buttons["quit"] = manager.QuitGame;

        FadeMainMenuPanel panel = Panel(null);
        PlayerStateController state = panel.gameObject.AddComponent<PlayerStateController>();
        state._fadeMainMenuPanel = panel;
        state.player = player;
        buttons["panel"] = () => { panel.FadeController(); state.StateController(); };
    }
}
