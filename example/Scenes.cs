using CnControls;
using Examples.Scenes.TouchpadCamera;
using SelleNix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the MainMenu and GamePlay scenes in code, as the editor's scenes hold them.
/// Each scene is built under an inactive root, wired, then activated, as a loaded scene is.
/// </summary>
public static class Scenes
{
    public const int MainMenuIndex = 1;
    public const int GamePlayIndex = 2;
    public static readonly string[] BuildList = { "Start", "MainMenu", "GamePlay" };

    public static GameObject Make(string name, GameObject parent, bool active = true, bool rect = false)
    {
        var o = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null)
        {
            o.transform.SetParent(parent.transform);
        }
        o.SetActive(active);
        return o;
    }

    public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>Unloads the scene that is loaded and sets the build list.</summary>
    static GameObject NewRoot(int index)
    {
        Engine.Clear();
        Engine.buildScenes = BuildList;
        Engine.loadedScene = index;
        return Make(BuildList[index], null, false);
    }

    static soundManagerGamePlay Sound(GameObject root)
    {
        var sound = Add<soundManagerGamePlay>("SoundManager", root);
        var o = sound.gameObject;
        sound.MainMenuMusic = o.AddComponent<AudioSource>();
        sound.SelectionScreenMusic = o.AddComponent<AudioSource>();
        sound.gp = o.AddComponent<AudioSource>();
        sound.letterTyping = o.AddComponent<AudioSource>();
        sound.buttonClicked = o.AddComponent<AudioSource>();
        sound.levelComplete = o.AddComponent<AudioSource>();
        sound.levelFail = o.AddComponent<AudioSource>();
        sound.coinSound = o.AddComponent<AudioSource>();
        sound.dialogueSound = o.AddComponent<AudioSource>();
        sound.shutterSound = o.AddComponent<AudioSource>();
        return sound;
    }

    static GameObject Animated(string name, GameObject parent, bool active = true)
    {
        var o = Make(name, parent, active);
        o.AddComponent<Animation>();
        return o;
    }

    /// <summary>A settings dialogue as the editor holds it: two sliders and the two control images.</summary>
    static Settings SettingsOn(GameObject holder, GameObject dialogue, soundManagerGamePlay sound)
    {
        var set = holder.AddComponent<Settings>();
        set.settingsDialogue = dialogue;
        set.soundManager = sound;
        set.musicSlider = Add<Slider>("MusicSlider", dialogue);
        set.soundSlider = Add<Slider>("SoundSlider", dialogue);
        set.joystickImage = Add<Image>("JoystickImage", dialogue);
        set.buttonsImage = Add<Image>("ButtonsImage", dialogue);
        return set;
    }

    public class MainMenu
    {
        public GameObject root, mainMenu, levelSelectionPanel, shopManager, gunSelection, aboutUsDialogue, storeDialogue;
        public soundManagerGamePlay sound;
        public mainMenuHandler menu;
        public mmAnimHandler intro;
        public PlayAnimation introAnimation;
        public Settings settings;
        public levelSelectionHandler levelSelection;
        public startLevel[] levels = new startLevel[19];
        public WatchVideoWrapper watchVideo;
        public Text coinText;
        public GameObject loading;
    }

    public static MainMenu BuildMainMenu()
    {
        var s = new MainMenu { root = NewRoot(MainMenuIndex) };
        s.sound = Sound(s.root);

        s.menu = Add<mainMenuHandler>("MainMenuHandler", s.root);
        var m = s.menu;
        m.soundManager = s.sound;
        m.mainMenu = s.mainMenu = Make("MainMenu", s.root);
        m.playButton = Animated("PlayButton", s.mainMenu, false);
        m.playButton.AddComponent<Button>();
        m.aboutUsbutton = Make("AboutUsButton", s.mainMenu, false);
        m.settingsButton = Make("SettingsButton", s.mainMenu, false);
        m.storeButton = Make("StoreButton", s.mainMenu, false);
        m.aboutUsDialogue = s.aboutUsDialogue = Animated("AboutUsDialogue", s.root, false);
        m.storeDialogue = s.storeDialogue = Animated("StoreDialogue", s.root, false);
        m.shopManager = s.shopManager = Make("ShopManager", s.root, false);
        m.guns = Make("Guns", s.shopManager, false);
        m.gunSelection = s.gunSelection = Make("GunSelection", s.shopManager, false);
        m.gunSelection2 = Make("GunSelection2", s.shopManager, false);
        var shopControls = Make("ShopControls", s.shopManager, false);

        s.intro = Add<mmAnimHandler>("Intro", s.root);
        s.intro.mmHandler = m;
        s.introAnimation = s.intro.gameObject.AddComponent<PlayAnimation>();
        s.introAnimation.logo = Animated("Logo", s.mainMenu);
        s.introAnimation.playButton = m.playButton;

        // Settings stays active so that its Start reads the saved choices when the scene loads.
        var holder = Make("Settings", s.root);
        m.settingsDialogue = Animated("SettingsDialogue", holder, false);
        s.settings = SettingsOn(holder, m.settingsDialogue, s.sound);

        s.levelSelection = Add<levelSelectionHandler>("LevelSelection", s.root, false);
        var l = s.levelSelection;
        m.levelSelection = s.levelSelectionPanel = l.gameObject;
        l.soundManager = s.sound;
        l.levels = Make("Levels", s.levelSelectionPanel);
        l.unlockAll = Make("UnlockAll", s.levelSelectionPanel);
        l.watchVideoBonus = Make("WatchVideoBonus", s.levelSelectionPanel);
        l.levelLockedDialog = Animated("LevelLockedDialog", s.levelSelectionPanel, false);
        for (var i = 0; i < s.levels.Length; i++)
        {
            var level = s.levels[i] = Add<startLevel>("Level" + (i + 1), l.levels);
            Add<Text>("Number", level.gameObject).text = (i + 1).ToString();
            Make("Lock", level.gameObject);
            level.levelNo = i;
            level.isAssaultLevel = i != 6 && i != 7 && i != 12 && i != 13;
            level.weaponSelection = s.gunSelection;
            level.guns = m.guns;
            level.controls = shopControls;
            level.levelSelectionScreen = s.levelSelectionPanel;
            level.shopManagerHandler = s.shopManager;
            level.levelsHandler = l;
            level.soundManager = s.sound;
        }

        s.watchVideo = Add<WatchVideoWrapper>("WatchVideo", s.root);
        s.watchVideo.soundManager = s.sound;
        s.watchVideo.watchVideoNotAvailable = Animated("VideoNotAvailable", s.root, false);
        s.watchVideo.sheet = Make("Sheet", s.root, false);
        s.coinText = Add<Text>("CoinText", s.root);

        s.loading = Make("Loading", s.root, false);
        s.loading.AddComponent<LaunchScene>();

        s.root.SetActive(true);
        return s;
    }

    public class GamePlay
    {
        public GameObject root, levels, player, camera, mouseLook, touchZone, loading, tutorialObject, environmentPeople;
        public soundManagerGamePlay sound;
        public GameHandler gameHandler;
        public uiHandler ui;
        public UIHandler uiControls;
        public InputControl input;
        public FPSPlayer fpsPlayer;
        public PlayerWeapons weapons;
        public WeaponBehavior weapon;
        public ChangeCrossHair crossHair;
        public Settings controlsSettings;
        public Tutorial tutorial;
        public SimpleJoystick joystick;
        public TouchesHandler sliderTouches;
        public DemoSlider sliderLabel;
        public levelCompleteCaller levelCompleteCaller;
        public HostageLevel[] hostageLevels = new HostageLevel[2];
    }

    public static GamePlay BuildGamePlay()
    {
        var s = new GamePlay { root = NewRoot(GamePlayIndex) };
        s.sound = Sound(s.root);

        s.gameHandler = Add<GameHandler>("GameHandler", s.root);
        var g = s.gameHandler;
        g.totalLevels = 19;
        g.totalCriminals = new int[19];
        g.soundHandler = s.sound;
        g.levelObject = s.levels = Make("Levels", s.root);
        g.playerParent = Make("PlayerParent", s.root).transform;
        g.playerObject = s.player = Make("Player", g.playerParent.gameObject);
        s.player.tag = "Player";
        // The player's own layer, which the crosshair ray passes through.
        s.player.layer = 28;
        s.player.AddComponent<Collider>();
        s.fpsPlayer = s.player.AddComponent<FPSPlayer>();
        s.fpsPlayer.IronsightsComponent = s.player.AddComponent<Ironsights>();
        g.gunHandler = s.weapons = s.player.AddComponent<PlayerWeapons>();
        g.inputControlsHandler = s.input = s.player.AddComponent<InputControl>();
        s.weapon = Add<WeaponBehavior>("Weapon", s.player);
        s.weapon.playerObj = s.player;
        s.weapon.gameObject.AddComponent<WeaponBehaviourExtention>().zoomFOVUPGArr = new float[] { 30 };

        g.fpsCamera = s.camera = Make("MainCamera", s.root);
        s.camera.tag = "MainCamera";
        s.camera.AddComponent<Camera>();
        s.camera.AddComponent<CameraKick>().playerObj = s.player;
        s.crossHair = s.camera.AddComponent<ChangeCrossHair>();
        s.crossHair.fpsPlayer = s.fpsPlayer;
        s.camera.AddComponent<FarNearSettings>();
        s.mouseLook = Make("MouseLook", s.root);
        s.mouseLook.AddComponent<SmoothMouseLook>();

        s.ui = Add<uiHandler>("UI", s.root);
        var ui = s.ui;
        g.uiHandlerScript = ui;
        ui.gameHandlerScript = g;
        ui.soundHandler = s.sound;
        ui.fpsPlayerHandler = s.fpsPlayer;
        ui.inputControlHandler = s.input;
        ui.criminalCount = Add<Text>("CriminalCount", s.root);
        ui.bulletCount = Add<Text>("BulletCount", s.root);
        ui.ObjectiveDialogue = Make("ObjectiveDialogue", s.root, false);
        var typing = Add<LetterTyping>("ObjectiveText", ui.ObjectiveDialogue);
        ui.objText = typing.gameObject.AddComponent<Text>();
        typing.soundManager = s.sound;
        typing.uiHandlerScript = ui;
        ui.okButton = Make("OkButton", ui.ObjectiveDialogue, false);
        ui.skipButton = Make("SkipButton", ui.ObjectiveDialogue);
        ui.PauseDialogue = Make("PauseDialogue", s.root, false);
        ui.SettingsDialog = Animated("PauseSettings", s.root, false);
        SettingsOn(ui.SettingsDialog, ui.SettingsDialog, s.sound);
        ui.levelFailDialogue = Make("LevelFailDialogue", s.root, false);
        ui.levelFailText = Add<Text>("LevelFailText", ui.levelFailDialogue);
        ui.levelCompleteDialogue = Make("LevelCompleteDialogue", s.root, false);
        ui.coinsTextLevelComplete = Add<Text>("Coins", ui.levelCompleteDialogue);
        ui.storeDialogue = Animated("StoreDialogue", s.root, false);
        ui.resumeTextParent = Make("ResumeTexts", s.root, false);
        ui.resumeText = new GameObject[3];
        for (var i = 0; i < 3; i++)
        {
            var text = Add<Text>("Resume" + (3 - i), ui.resumeTextParent);
            text.text = (3 - i).ToString();
            text.enabled = false;
            ui.resumeText[i] = text.gameObject;
        }
        ui.loading = s.loading = Make("Loading", s.root, false);
        s.loading.AddComponent<LaunchScene>();

        var controls = Make("Controls", s.root);
        string[] names = { "Joystick", "Fire", "Reload", "PlayerState", "Jump", "Zoom", "Holster", "SwitchWeapon",
            "Pause", "Walk", "Run", "Use", "Lean", "ZoomSlider", "HealthPack" };
        ui.controls = new GameObject[names.Length];
        for (var i = 0; i < names.Length; i++)
        {
            ui.controls[i] = Animated(names[i], controls);
        }
        s.joystick = ui.controls[0].AddComponent<SimpleJoystick>();
        ui.controls[14].AddComponent<Button>();
        ui.healthPacksText = Add<Text>("Count", ui.controls[14]);

        var slider = ui.controls[13];
        var sliderController = slider.AddComponent<SliderController>();
        sliderController.handleLeverRT = (RectTransform)Make("Lever", slider, true, true).transform;
        sliderController.handleLeverRT.sizeDelta = new Vector2(40, 200);
        sliderController.handleRT = (RectTransform)Make("Handle", slider, true, true).transform;
        sliderController.handleRT.sizeDelta = new Vector2(40, 20);
        s.sliderTouches = slider.AddComponent<TouchesHandler>();
        s.sliderLabel = Add<DemoSlider>("SliderValue", slider);
        s.sliderLabel.sliderValueLabel = s.sliderLabel.gameObject.AddComponent<Text>();

        var input = s.input;
        input.playerWeaponsHandler = s.weapons;
        input.changeWeaponButton = ui.controls[7].AddComponent<Image>();
        input.mp5Image = new Sprite { name = "mp5" };
        input.shotgunImage = new Sprite { name = "shotgun" };
        input.akImage = new Sprite { name = "ak" };
        input.changeStateButton = ui.controls[3].AddComponent<Image>();
        input.crouchSprite = new Sprite { name = "crouch" };
        input.proneSprite = new Sprite { name = "prone" };
        input.standSprite = new Sprite { name = "stand" };
        input.joystickValue = s.joystick;
        input.sliderForSniper = slider;
        input.sniperEnabled = Make("SniperScope", s.camera, false);

        s.uiControls = Add<UIHandler>("UIHandler", s.root);
        s.uiControls.gpControls = controls;
        s.uiControls.touchZone = s.touchZone = Make("TouchZone", s.root);
        input.rc = s.touchZone.AddComponent<RotateCamera>();

        s.tutorial = Add<Tutorial>("Tutorial", s.root, false);
        var t = s.tutorial;
        s.tutorialObject = t.gameObject;
        t.soundManager = s.sound;
        t.uiHandlerScript = ui;
        t.inputControl = input;
        t.joyStick = ui.controls[0];
        t.fireButton = ui.controls[1];
        t.playerStateButton = ui.controls[3];
        t.walkButton = ui.controls[9];
        t.runButton = ui.controls[10];
        t.swipeScreen = s.touchZone;
        t.tutorialSkipButton = Make("SkipButton", s.tutorialObject);
        t.tutorialBar = Make("Bar", s.tutorialObject);
        t.tutorialText = Add<Text>("Text", t.tutorialBar);
        t.hand = Make("Hand", s.tutorialObject, false);

        s.controlsSettings = Add<Settings>("ControlsSettings", s.root);
        var c = s.controlsSettings;
        ui.controlsSelection = c.settingsDialogue = Animated("ControlsSelection", c.gameObject, false);
        c.showControlsOnly = true;
        c.soundManager = s.sound;
        c.uiHandlerScript = ui;
        c.tutorialObj = s.tutorialObject;
        c.joystickImage = Add<Image>("JoystickImage", ui.controlsSelection);
        c.buttonsImage = Add<Image>("ButtonsImage", ui.controlsSelection);

        // Each level holds eight markers: 0 the start, 7 the door.
        for (var i = 0; i < 19; i++)
        {
            g.totalCriminals[i] = 3 + i % 4;
            var level = Make("Level" + (i + 1), s.levels);
            for (var j = 0; j < 8; j++)
            {
                var marker = Make("Marker" + j, level).transform;
                marker.localPosition = new Vector3(10 * i, 0, j);
                marker.eulerAngles = new Vector3(0, 10 * i + j, 0);
            }
        }
        // The hostage levels, 3 and 8 by index, count down while the criminal lives.
        for (var i = 0; i < 2; i++)
        {
            var h = s.hostageLevels[i] = Add<HostageLevel>("HostageLevel", s.levels.transform.GetChild(i == 0 ? 3 : 8).gameObject);
            h.gameHandler = g;
            h.uiHandlerScript = ui;
            h.hostage = Make("Hostage", h.gameObject);
            h.hostage.AddComponent<Animator>();
            h.criminal = Make("Criminal", h.gameObject);
            h.criminal.AddComponent<AI>();
            h.criminal.AddComponent<Animation>();
        }

        g.environmentPeople = (s.environmentPeople = Make("Bystanders", s.root)).transform;
        for (var i = 0; i < 3; i++)
        {
            var person = Make("Bystander" + i, s.environmentPeople);
            person.AddComponent<Animator>();
            person.AddComponent<HostageScript>();
        }

        s.levelCompleteCaller = Add<levelCompleteCaller>("LevelCompleteCaller", s.root);
        s.levelCompleteCaller.gameHandlerScript = g;

        s.root.SetActive(true);
        return s;
    }
}
