// The host's part: the scenes are not written, so each one the scripts load is built here in code,
// with the objects, names, tags, layers, children and public fields that its scripts look up or use.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] BuildList = { "SplashScreen", "MainMenu", "LoadingScene", "Lv1_Alpha", "Lv2_Alpha", "Lv3_Alpha", "Lv4_Alpha", "LevelSelect", "Credits", "GameOver" };

    // A new engine whose scenes are built as they load, then the first scene loaded.
    public static void Start(string prefsFile, string firstScene = "SplashScreen")
    {
        EngineLoop.Reset();
        PlayerPrefs.FilePath = prefsFile;
        SceneManager.SetBuildList(BuildList);
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        SceneManager.LoadScene(firstScene);
        Run(2);
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames && EngineLoop.Running; i++)
        {
            EngineLoop.Frame();
        }
    }

    public static void RunUntil(Func<bool> done, int maxFrames = 1000)
    {
        for (int i = 0; i < maxFrames && !done() && EngineLoop.Running; i++)
        {
            EngineLoop.Frame();
        }
    }

    // A contact as the engine delivers it: each side is told of the other's collider.
    public static void Contact(GameObject a, GameObject b, string message)
    {
        Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
        bool collision = message.StartsWith("OnCollision");
        a.SendMessage(message, collision ? new Collision2D(cb) : cb);
        b.SendMessage(message, collision ? new Collision2D(ca) : ca);
    }

    static void Build(string scene)
    {
        switch (scene)
        {
            case "SplashScreen": Splash(); break;
            case "MainMenu": MainMenuScene(); break;
            case "LoadingScene": LoadingScene(); break;
            case "LevelSelect": LevelSelectScene(); break;
            case "Credits":
            case "GameOver": BackToMenuScene(); break;
            default: Level(); break;
        }
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent?.transform);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0) where T : Component, new()
    {
        return Obj(name, parent, tag, x, y).AddComponent<T>();
    }

    static void Splash()
    {
        SplashScreen splash = Add<SplashScreen>("SplashScreen");
        splash.m_briderioSplashScreen = Add<Image>("Logo1").gameObject;
        splash.m_DordaRelSplashScreen = Add<Image>("Logo2").gameObject;
        splash.m_SpaceEscapeSplashScreen = Add<Image>("Logo3").gameObject;
        splash.m_LoadingScreen = Obj("LoadingScreen");
        Add<Image>("Background", splash.m_LoadingScreen);
        Add<Image>("Title", splash.m_LoadingScreen);
        Add<Text>("LoadingText", splash.m_LoadingScreen);
    }

    // The music and the button press that each menu and level scene brings; kept across loads.
    static void KeptObjects()
    {
        Add<AudioSource>("Music").gameObject.AddComponent<MusicDoNotDestroy>();
        Add<AudioSource>("ButtonPress", null, "SFX").gameObject.AddComponent<ButtonPressDoNotDestroy>();
    }

    // The volume controls, with two sliders whose changes set the mixer.
    static SetVolume Volume(GameObject sliderParent)
    {
        SetVolume volume = Add<SetVolume>("VolumeControls");
        AudioMixer mixer = new AudioMixer();
        volume.m_mixer = new AudioMixerGroup { audioMixer = mixer };
        volume.m_sfx = new AudioMixerGroup { audioMixer = mixer };
        volume.m_musicSlider = Add<Slider>("MusicSlider", sliderParent);
        volume.m_sfxSlider = Add<Slider>("SFXSlider", sliderParent);
        foreach (Slider s in new[] { volume.m_musicSlider, volume.m_sfxSlider })
        {
            s.minValue = 0.0001f;
            s.maxValue = 1;
        }
        volume.m_musicSlider.onValueChanged.AddListener(v => volume.SetLevelMusic());
        volume.m_sfxSlider.onValueChanged.AddListener(v => volume.SetLevelSFX());
        return volume;
    }

    // Four levels of three badges: complete, all chicks, no deaths.
    static void Badges(LevelSelect select, GameObject parent)
    {
        GameObject[][] levels = new GameObject[4][];
        for (int l = 0; l < 4; l++)
        {
            levels[l] = new GameObject[3];
            for (int b = 0; b < 3; b++)
            {
                levels[l][b] = Obj("Lv" + (l + 1) + "Badge" + b, parent);
            }
        }
        select.m_level1 = levels[0];
        select.m_level2 = levels[1];
        select.m_level3 = levels[2];
        select.m_level4 = levels[3];
    }

    static void MainMenuScene()
    {
        KeptObjects();
        MainMenu menu = Add<MainMenu>("Canvas");
        menu.m_mainMenu = Obj("MainPanel", menu.gameObject);
        menu.m_settings = Obj("SettingsPanel", menu.gameObject);
        menu.m_credits = Obj("CreditsPanel", menu.gameObject);
        menu.m_levelSelect = Obj("LevelSelectPanel", menu.gameObject);
        menu.m_loading = Obj("LoadingPanel", menu.gameObject);
        menu.m_levelSelectScript = menu.m_levelSelect.AddComponent<LevelSelect>();
        menu.m_levelSelectScript.m_mainMenu = menu;
        Badges(menu.m_levelSelectScript, menu.m_levelSelect);
        menu.m_volueController = Volume(menu.m_settings);
    }

    static void LevelSelectScene()
    {
        KeptObjects();
        LevelSelect select = Add<LevelSelect>("LevelSelect");
        select.m_levelSelect = Obj("LevelSelectPanel", select.gameObject);
        select.m_loading = Obj("LoadingPanel", select.gameObject);
        Badges(select, select.m_levelSelect);
    }

    // The Credits and GameOver scenes: a back-to-menu button with its click.
    static void BackToMenuScene()
    {
        BackToMenu back = Add<BackToMenu>("BackToMenu");
        back.m_buttonPress = back.gameObject.AddComponent<AudioSource>();
    }

    static void LoadingScene()
    {
        LoadManager load = Add<LoadManager>("LoadManager");
        load.gameObject.AddComponent<LoadingDoNotDestroy>();
        load.LoadingScreen = Obj("LoadingScreen", load.gameObject);
        load.LoadingScreen.SetActive(false);
    }

    static void Level()
    {
        KeptObjects();
        // The HUD: LevelUI finds its panels by name and tag in Awake.
        LevelUI ui = Add<LevelUI>("Canvas");
        GameObject controls = Obj("LevelUI", ui.gameObject);
        Add<Slider>("MovementSlider", controls).maxValue = 10;
        controls.AddComponent<SliderController>();
        Add<Text>("ChicksCollected", ui.gameObject, "Finish");
        Obj("Loading", ui.gameObject);
        GameObject end = Obj("LevelEndUI", ui.gameObject);
        Obj("LevelCompleteBadge", end, "Respawn");
        Obj("AllChicksBadge", end, "Grabbable");
        Obj("FlawlessBadge", end, "Block");
        Volume(Obj("Pause", ui.gameObject));

        GameObject ground = Add<Collider2D>("Ground", null, "Ground").gameObject;
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.GetComponent<Collider2D>().size = new Vector2(200, 1);

        // The chicken: six children, the jump trigger below it, the muzzle in front, the Animator last.
        ChickenController chicken = Add<ChickenController>("Chicken", null, "Player", 0, 1);
        chicken.gameObject.AddComponent<Rigidbody2D>();
        chicken.gameObject.AddComponent<Collider2D>();
        JumpTriggerController jump = Add<JumpTriggerController>("JumpTrigger", chicken.gameObject, "Untagged", 0, 0.4f);
        jump.chickenController = chicken;
        jump.gameObject.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.2f);
        chicken.m_jumpTriggerCenter = jump.transform;
        BlockManipulationController laser = Add<BlockManipulationController>("Muzzle", chicken.gameObject, "Untagged", 0.6f, 1);
        laser.m_chickenController = chicken;
        laser.m_chicken = chicken.gameObject;
        laser.m_muzzle = laser.gameObject;
        laser.m_laserMaterial = new Material();
        laser.m_grab = laser.gameObject.AddComponent<AudioSource>();
        laser.m_push = laser.gameObject.AddComponent<AudioSource>();
        GameObject sounds = Obj("Sounds", chicken.gameObject, "Untagged", 0, 1);
        chicken.m_jumping = sounds.AddComponent<AudioSource>();
        chicken.m_collected = sounds.AddComponent<AudioSource>();
        chicken.m_dead = sounds.AddComponent<AudioSource>();
        chicken.m_doubleJump = sounds.AddComponent<AudioSource>();
        Obj("Shadow", chicken.gameObject, "Untagged", 0, 1);
        Obj("Eyes", chicken.gameObject, "Untagged", 0, 1);
        Add<Animator>("Sprite", chicken.gameObject, "Untagged", 0, 1);
        chicken.canvasUI = ui.gameObject;
        chicken.m_levelUI = ui;
        chicken.m_boxList = Obj("Blocks");

        CameraController cam = Add<CameraController>("Main Camera", null, "MainCamera", 5, 4);
        cam.gameObject.AddComponent<Camera>();
        cam.BackGround = Obj("Background", null, "Untagged", 5, 4);
        cam.BackGround.transform.localScale = new Vector3(10, 10, 1);
        cam.m_player = chicken.gameObject;

        Add<Collider2D>("Chick", null, "collectable", 4, 1);
        Add<Collider2D>("Checkpoint", null, "Untagged", 6, 1).gameObject.AddComponent<Checkpoint>();
        Add<Collider2D>("Spikes", null, "Hazard", 8, 1);
        // A block with its highlight, hidden until grab or push, as third child.
        BlockController block = Add<BlockController>("Block", chicken.m_boxList, "Block", 1.5f, 1);
        block.gameObject.AddComponent<Rigidbody2D>();
        block.gameObject.AddComponent<Collider2D>();
        Obj("Sprite", block.gameObject, "Untagged", 1.5f, 1);
        Obj("Shadow", block.gameObject, "Untagged", 1.5f, 1);
        Obj("Highlight", block.gameObject, "Untagged", 1.5f, 1).SetActive(false);
        // A robot and, above its body, the head that the chicken stomps.
        EnemyMovement robot = Add<EnemyMovement>("Robot", null, "Enemy", 12, 1);
        robot.m_speed = 2;
        robot.gameObject.AddComponent<Rigidbody2D>();
        robot.gameObject.AddComponent<Collider2D>();
        EnemyDeathController head = Add<EnemyDeathController>("RobotHead", robot.gameObject, "Untagged", 12, 1.5f);
        head.gameObject.AddComponent<Collider2D>();
        head.m_death = head.gameObject.AddComponent<AudioSource>();
        MovingObstacleScript obstacle = Add<MovingObstacleScript>("MovingObstacle", null, "MovingObstacle", 16, 2);
        obstacle.gameObject.AddComponent<Collider2D>();
        obstacle.movingObstacleAnimation = obstacle.gameObject.AddComponent<Animation>();
        obstacle.PlayAnimationOnPlayerEnters = true;
        Add<Collider2D>("Exit", null, "Destination", 20, 1);
    }

    // The single-scene game manager and its panels, as a level scene of that layout holds them.
    public static gameManager ManagerScene()
    {
        gameManager manager = Add<gameManager>("GameManager");
        UIManager ui = Add<UIManager>("UIManager");
        manager.UIManager = ui.gameObject;
        manager.Player = ui.Player = Obj("Player", null, "Player");
        ui.MainScreenUI = Obj("MainScreenUI");
        ui.MainScreenUICurrentLevelText = Add<TextMeshProUGUI>("CurrentLevelText", ui.MainScreenUI).gameObject;
        ui.gameplayUI = Obj("GameplayUI");
        ui.HelpUI = Obj("HelpUI");
        ui.gameOverUI = Obj("GameOverUI");
        ui.LevelSelectUI = Obj("LevelSelectUI");
        ui.Environement = Obj("Environment");
        return manager;
    }
}
