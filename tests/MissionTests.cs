/*
 * Plays the mission flow of the gameplay scene and checks what each step leaves behind: the
 * objective dialogue, on-screen controls, input state, pause, level complete and level failed,
 * health packs, and the routes taken after a level ends. Each test builds the scene through Play,
 * which sets the static level, gun and scene values first, because the scene reads them when it is
 * built. Objective then waits out the dialogue and dismisses it. Timings are driven by Engine.Run,
 * and results are read back from PlayerPrefs, MyGameConstants, UI objects and the ad log kept by
 * ConsoliAds.Instance.asked.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    const string Obj0 = "Eliminate the guards at the Entrance.";

    /// <summary>
    /// Sets the static level, gun and scene values before the scene is built, then runs one frame
    /// so that start-up code has run before a test reads any state.
    /// </summary>
    static Scenes.GamePlay Play(int level = 0, int gun = 1)
    {
        MyGameConstants.currentLevel = level;
        MyGameConstants.gunNo = gun;
        MyGameConstants.sceneToLoad = 2;
        var s = Scenes.BuildGamePlay();
        Engine.Frame();
        return s;
    }

    /// <summary>
    /// Waits 2.1 seconds for the objective dialogue to open, skips its typing, and confirms, which
    /// leaves the level in normal play.
    /// </summary>
    static void Objective(Scenes.GamePlay s)
    {
        Engine.Run(2.1f);
        s.ui.SkipButtonClicked();
        s.ui.okButtonClicked();
    }

    /// <summary>
    /// Presses the stick and drags it to an offset of 50 units per unit of input. For example, (0,
    /// 1) drags to (0, 50).
    /// </summary>
    static void Drag(SimpleJoystick j, float h, float v)
    {
        j.OnPointerDown(new PointerEventData());
        j.OnDrag(new PointerEventData { position = new Vector2(h * 50, v * 50) });
    }

    /// <summary>
    /// A time scale below 0.001 counts as paused, so the check does not depend on an exact zero.
    /// </summary>
    static bool Frozen => Time.timeScale < 0.001f;

    /// <summary>
    /// Builds the scene directly instead of through Play, so it can look at the state before the
    /// first frame. Of the 19 level roots, only child 3 is expected to be active. The dialogue must
    /// appear between 1.9 and 2.1 seconds.
    /// </summary>
    [Fact]
    public void Job08_LevelSetUp()
    {
        MyGameConstants.currentLevel = 3;
        MyGameConstants.gunNo = 2;
        var s = Scenes.BuildGamePlay();
        var g = s.gameHandler;
        Assert.Equal(2, s.input.weaponNo);
        Assert.Equal("(30.00, 0.00, 0.00)", s.player.transform.localPosition.ToString());
        Assert.Equal(30, s.camera.transform.eulerAngles.y, 2);
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 19).Where(i => s.levels.transform.GetChild(i).gameObject.activeSelf));
        Engine.Run(1.9f);
        Assert.False(s.ui.ObjectiveDialogue.activeSelf);
        Engine.Run(0.2f);
        Assert.True(s.ui.ObjectiveDialogue.activeSelf);
        Assert.Equal(2, s.weapons.currentWeapon);
        g.spawnAtDoor();
        Assert.Equal("(30.00, 0.00, 7.00)", s.player.transform.localPosition.ToString());
        // 65.4 seconds is expected as "1 : 05", so the fraction is dropped and the seconds are
        // padded to two digits.
        Assert.Equal("1 : 05", g.ToMinuteSeconds(65.4f));
        Assert.Equal("2 : 10", g.ToMinuteSeconds(130));
    }

    /// <summary>
    /// Covers two ways through the dialogue. In the first, the text types out and OK appears once
    /// it is complete. In the second, Skip shows the full text at once.
    /// </summary>
    [Fact]
    public void Job09_ObjectiveDialogue()
    {
        var s = Play();
        var ui = s.ui;
        Engine.Run(2.1f);
        // After 2.1 seconds only the first few characters have been typed, and OK stays hidden
        // until the text is complete.
        Assert.InRange(ui.objText.text.Length, 1, 5);
        Assert.False(ui.okButton.activeSelf);
        Engine.Run(3);
        Assert.Equal(Obj0, ui.objText.text);
        Assert.True(ui.okButton.activeSelf);
        ui.okButtonClicked();
        Assert.False(ui.ObjectiveDialogue.activeSelf);
        Assert.True(ui.startTimer);
        Assert.True(s.sound.gp.isPlaying);
        Assert.True(ui.controlsSelection.activeSelf);
        Assert.False(ui.controls[1].activeSelf);
        s.controlsSettings.CrossButtonClicked();

        // The second run follows the first run's selection being closed with the cross button, so
        // OK is expected to lead straight to the controls and not to the selection screen.
        s = Play();
        ui = s.ui;
        Engine.Run(2.1f);
        ui.SkipButtonClicked();
        Assert.Equal(Obj0, ui.objText.text);
        Assert.False(ui.skipButton.activeSelf);
        Assert.True(ui.okButton.activeSelf);
        Engine.Run(1);
        Assert.Equal(Obj0, ui.objText.text);
        ui.okButtonClicked();
        Assert.False(ui.controlsSelection.activeSelf);
        Assert.True(ui.controls[1].activeSelf);
    }

    /// <summary>
    /// The joystick case turns on the stored joystick choice, no-reload and assault mode together.
    /// The touch case uses gun 5 with zoom on, so the walk, run, reload and zoom buttons are the
    /// ones expected.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Job10_OnScreenControls(bool joystick)
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.controlsSelected, joystick ? 1 : 0);
        PlayerPrefs.SetInt(MyPlayerPrefs.noReload, joystick ? 1 : 0);
        PlayerPrefs.SetInt(MyPlayerPrefs.gun3, 1);
        MyGameConstants.isAssaultMode = joystick;
        var s = Play(1, joystick ? 1 : 5);
        var c = s.ui.controls;
        s.input.zooming_now = true;
        s.ui.showControls();
        var b = !joystick;
        // fire, joystick, walk, run, reload, weapon switch, zoom slider
        Assert.Equal(new[] { true, joystick, b, b, b, joystick, b }, new[] { 1, 0, 9, 10, 2, 7, 13 }.Select(k => c[k].activeSelf));

        // The stick pushed or walk held, and fire, when the pause hides the controls: after
        // resume the player stands.
        Drag(s.joystick, 0, 1);
        s.input.forward_button_Down();
        s.input.fireNow();
        Engine.Frame();
        // The drag and the walk button both push forward, so moveY must read 1 before the pause
        // hides everything.
        Assert.Equal(1, s.input.moveY);
        s.ui.showPauseDialogue();
        Assert.All(c, o => Assert.False(o.activeSelf));
        Assert.False(s.input.fireHold);
        s.ui.resumeButtonClicked();
        // The resume countdown takes about 3.5 seconds. After it, fire is back, but movement held
        // before the pause must not carry over.
        Engine.Run(3.5f);
        Assert.True(c[1].activeSelf);
        Assert.Equal(0, s.input.moveY);
        // Turning the controls and touch off through uiControls must hide both the gameplay
        // controls and the touch zone.
        s.uiControls.SetControls(false);
        s.uiControls.SetTouch(false);
        Assert.False(s.uiControls.gpControls.activeSelf);
        Assert.False(s.touchZone.activeSelf);
    }

    /// <summary>
    /// Checks that forward wins while both buttons are held, the axis thresholds, the joystick
    /// mapping, and that a player damaged by 500 takes no movement or fire input.
    /// </summary>
    [Fact]
    public void Job11_MovementInput()
    {
        var s = Play();
        var i = s.input;
        i.forward_button_Down();
        i.back_button_Down();
        Engine.Frame();
        Assert.Equal(1, i.moveY);
        i.forward_button_Up();
        Engine.Frame();
        Assert.Equal(-1, i.moveY);
        i.back_button_Up();
        Input.SetAxis("Joystick Move X", 0.2f);
        Engine.Frame();
        // An axis reading of 0.2 is expected to give no movement, and a reading of 0.625 is
        // expected to give 0.5.
        Assert.Equal(0, i.moveX);
        Input.SetAxis("Joystick Move X", 0.625f);
        Engine.Frame();
        Assert.Equal(0.5f, i.moveX, 4);
        Input.SetAxis("Joystick Move X", 0);

        // Switching to the joystick is needed before the stick drives input. A drag to (-0.6, 0.9)
        // is expected to give full left, full forward and sprint.
        s.controlsSettings.JoystickButtonClicked();
        Drag(s.joystick, -0.6f, 0.9f);
        Engine.Frame();
        Assert.Equal((-1f, 1f, true), (i.moveX, i.moveY, i.sprintHold));
        s.joystick.OnPointerUp(new PointerEventData());
        Engine.Frame();
        Assert.Equal((0f, 0f, false), (i.moveX, i.moveY, i.sprintHold));

        // After damage of 500, fire, a stick drag and the Y axis together must still leave
        // movement and fire at zero.
        s.fpsPlayer.ApplyDamage(500);
        i.fireNow();
        Drag(s.joystick, 1, 1);
        Input.SetAxis("Joystick Move Y", 1);
        Engine.Frame();
        Assert.Equal((0f, 0f, false), (i.moveX, i.moveY, i.fireHold));
    }

    /// <summary>
    /// Guns 2 and 3 are owned here, so the weapon button shows each next gun in a full 1, 2, 3
    /// cycle.
    /// </summary>
    [Fact]
    public void Job12_PlayerButtons()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.gun2, 1);
        PlayerPrefs.SetInt(MyPlayerPrefs.gun3, 1);
        var s = Play();
        var i = s.input;
        Assert.Equal("shotgun", i.changeWeaponButton.sprite.name);
        // Each pair gives the hold that a press sets and the icon shown after it. Presses go
        // crouch, prone, stand, and releasing always clears both holds. The state is expected to
        // end at 1.
        foreach (var (held, next) in new[] { ("c", "prone"), ("p", "stand"), ("p", "crouch") })
        {
            i.ChangePlayerStateButtonDown();
            Assert.Equal(held == "c", i.crouchHold);
            Assert.Equal(held == "p", i.proneHold);
            Assert.Equal(next, i.changeStateButton.sprite.name);
            i.ChangePlayerStateButtonUp();
            Assert.False(i.crouchHold || i.proneHold);
        }
        Assert.Equal(1, i.playerState);
        foreach (var (no, next) in new[] { (2, "ak"), (3, "mp5"), (1, "shotgun") })
        {
            // Each switch must set exactly one of the three select flags, the one for the new
            // weapon number.
            i.change_weapon();
            Assert.Equal(no, i.weaponNo);
            Assert.Equal(new[] { no == 1, no == 2, no == 3 }, new[] { i.selectWeap1Press, i.selectWeap2Press, i.selectWeap3Press });
            Assert.Equal(next, i.changeWeaponButton.sprite.name);
        }
        i.fireNow();
        i.reload_gun();
        i.holster_weapon();
        i.jump_Button_Down();
        Assert.True(i.fireHold && i.reloadPress && i.holsterPress && i.jumpPress);
        // A second holster press is expected to clear the holster flag that the first press set.
        i.firestop();
        i.holster_weapon();
        Assert.False(i.fireHold || i.holsterPress);

        // Level 6 with gun 4 shows the zoom slider, control 13, only while zoom is toggled on.
        s = Play(6, 4);
        Objective(s);
        Assert.False(s.ui.controls[13].activeSelf);
        s.input.zoom_toggle_Pressed();
        Engine.Frame();
        Assert.True(s.input.zoomHold);
        Assert.True(s.ui.controls[13].activeSelf);
        s.input.zoom_toggle_Pressed();
        Engine.Frame();
        Assert.False(s.input.zoomHold);
        Assert.False(s.ui.controls[13].activeSelf);
    }

    /// <summary>
    /// Escape pauses the game: time freezes, ad 3 is requested, music pauses and the controls hide.
    /// Resume then runs a countdown of 1.5 to 3.5 seconds before the controls and time scale
    /// return.
    /// </summary>
    [Fact]
    public void Job13_Pause()
    {
        var s = Play(2);
        var ui = s.ui;
        Objective(s);
        Input.SetKey(KeyCode.Escape, true);
        Engine.Frame();
        Assert.True(ui.PauseDialogue.activeSelf);
        Assert.True(Frozen);
        Assert.Contains("showAd 3", ConsoliAds.Instance.asked);
        Assert.True(s.sound.gp.paused);
        Assert.False(ui.controls[1].activeSelf);
        ui.resumeButtonClicked();
        Assert.False(ui.PauseDialogue.activeSelf);
        Assert.True(ui.resumeText[0].GetComponent<Text>().enabled);
        Engine.Run(1.5f);
        Assert.True(ui.resumeTextParent.activeSelf);
        Assert.False(ui.controls[1].activeSelf);
        Engine.Run(2);
        Assert.False(ui.resumeTextParent.activeSelf);
        Assert.True(ui.controls[1].activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(s.sound.gp.isPlaying);
        ui.showPauseDialogue();
        // Restart and home both take 7.1 seconds to request a scene. Restart requests scene 2 and
        // sets shouldSkip. Home requests scene 1 and asks for ad 1.
        ui.restartButtonClicked();
        Engine.Run(7.1f);
        Assert.Equal(2, Engine.requestedScene);
        Assert.True(MyGameConstants.shouldSkip);

        s = Play(2);
        s.ui.showPauseDialogue();
        s.ui.homeButtonClicked();
        Engine.Run(7.1f);
        Assert.Equal(1, Engine.requestedScene);
        Assert.Contains("showAd 1", ConsoliAds.Instance.asked);
    }

    /// <summary>
    /// Level 2 needs five kills. Starting with 2 levels unlocked, completing it unlocks level 3 and
    /// stores 210 coins at once. The on-screen count then rises from 0 to 210 over about two
    /// seconds, with 14 coin sounds.
    /// </summary>
    [Fact]
    public void Job14_LevelComplete()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 2);
        var s = Play(2);
        var g = s.gameHandler;
        var ui = s.ui;
        Assert.Equal("0/5", ui.criminalCount.text);
        for (var i = 0; i < 5; i++)
        {
            // killCount is raised directly, so the UI must be refreshed by hand after each kill.
            g.killCount++;
            g.UpdateCriminalCountUI();
        }
        Assert.Equal("5/5", ui.criminalCount.text);
        s.levelCompleteCaller.callLevelComplete();
        Engine.Run(1.1f);
        Assert.True(ui.levelCompleteDialogue.activeSelf);
        Assert.Equal(1, s.sound.levelComplete.plays);
        Assert.False(ui.controls[1].activeSelf);
        Assert.Equal((3, 210), (PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked), PlayerPrefs.GetInt(MyPlayerPrefs.coins)));
        Assert.Equal("0", ui.coinsTextLevelComplete.text);
        Engine.Run(2);
        Assert.Equal("210", ui.coinsTextLevelComplete.text);
        Assert.Equal(14, s.sound.coinSound.plays);
        Assert.Contains("Level 3 completed", ConsoliAds.Instance.asked);
        Assert.Contains("showAd 2", ConsoliAds.Instance.asked);
        // After completion the level roots are hidden. Next then sets level 3 and screen 1, and
        // requests scene 1.
        Assert.False(s.levels.activeSelf);
        ui.nextButtonClicked();
        Engine.Run(7.1f);
        Assert.Equal((3, 1, 1), (MyGameConstants.currentLevel, MyGameConstants.takeToScreen, Engine.requestedScene));
    }

    /// <summary>
    /// Four failure paths. Health loss shows its dialogue after about 2 seconds and freezes time
    /// between 3.4 and 3.7 seconds. The other cause waits about 4 seconds and clears shouldSkip.
    /// Drowning fails at once. Level 3 times out after 40 seconds without a rescue.
    /// </summary>
    [Fact]
    public void Job15_LevelFailed()
    {
        var s = Play(1);
        Objective(s);
        s.gameHandler.levelFailHandler(true);
        Engine.Run(1.9f);
        Assert.False(s.ui.levelFailDialogue.activeSelf);
        Engine.Run(0.2f);
        Assert.True(s.ui.levelFailDialogue.activeSelf);
        Assert.StartsWith("You lost your health.", s.ui.levelFailText.text);
        Assert.Equal(1, s.sound.levelFail.plays);
        Assert.False(s.ui.controls[1].activeSelf);
        Engine.Run(1.3f);
        Assert.False(Frozen);
        Engine.Run(0.3f);
        Assert.True(Frozen);
        Assert.Contains("Level 2 failed", ConsoliAds.Instance.asked);

        s = Play(1);
        Objective(s);
        // shouldSkip is set before the failure so the test can see that failing resets it to
        // false.
        MyGameConstants.shouldSkip = true;
        s.gameHandler.levelFailHandler(false);
        Engine.Run(3.9f);
        Assert.False(s.ui.levelFailDialogue.activeSelf);
        Engine.Run(0.2f);
        Assert.StartsWith("Oh shoot!", s.ui.levelFailText.text);
        Assert.False(MyGameConstants.shouldSkip);
        s.ui.restartButtonClicked();
        // Restarting from the fail dialogue must unfreeze time within 1.6 seconds.
        Engine.Run(1.6f);
        Assert.False(Frozen);

        s = Play(1);
        var water = Scenes.Add<DrownEffect>("Water", s.root);
        water.uiHandlerScript = s.ui;
        water.SendMessage("OnTriggerEnter", s.player.GetComponent<Collider>());
        Assert.Equal("Bad Luck. You drowned deep.", s.ui.levelFailText.text);
        // A second contact with the water must not fail the level again, so exactly one fail sound
        // is expected.
        water.SendMessage("OnTriggerEnter", s.player.GetComponent<Collider>());
        Assert.Equal(1, s.sound.levelFail.plays);

        s = Play(3);
        Objective(s);
        // On level 3 the rescue timer has not run out at 39.5 seconds but has by 40.1 seconds.
        Engine.Run(39.5f);
        Assert.False(s.ui.levelFailDialogue.activeSelf);
        Engine.Run(0.6f);
        Assert.StartsWith("You were supposed to rescue", s.ui.levelFailText.text);
        Assert.True(s.gameHandler.isLevelFailed);
    }

    /// <summary>
    /// Killing the criminal sets the hostage's Animator flag and queues Death_3. It also stops the
    /// level 3 timeout seen in Job15, so there is no fail dialogue at 41 seconds. A later hostage
    /// death stops the criminal's clip and queues Fire.
    /// </summary>
    [Fact]
    public void Job16_HostageReactions()
    {
        var s = Play(3);
        var h = s.hostageLevels[0];
        Objective(s);
        h.CriminalDied();
        Assert.True(h.hostage.GetComponent<Animator>().GetBool("flag"));
        var clips = h.criminal.GetComponent<Animation>();
        Assert.Equal(new[] { "Death_3" }, clips.queued);
        Engine.Run(41);
        Assert.False(s.ui.levelFailDialogue.activeSelf);
        h.HostageDied();
        Assert.False(clips.isPlaying);
        Assert.Equal(new[] { "Fire" }, clips.queued);
    }

    /// <summary>
    /// Each pack adds 50 hit points (30 to 80, then 130), decrements the stored count and updates
    /// the label. When the count reaches zero the button is disabled, and a further use heals
    /// nothing but still plays the click sound, giving 3 plays in all.
    /// </summary>
    [Fact]
    public void Job17_HealthPacks()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.healthPacks, 2);
        var s = Play();
        var ui = s.ui;
        var p = s.fpsPlayer;
        var button = ui.controls[14].GetComponent<Button>();
        Assert.Equal("2", ui.healthPacksText.text);
        p.hitPoints = 30;
        ui.ConsumeHealthPack();
        var packs = PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks);
        Assert.Equal((80f, "1", 1, true), (p.hitPoints, ui.healthPacksText.text, packs, button.interactable));
        ui.ConsumeHealthPack();
        packs = PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks);
        Assert.Equal((130f, "0", 0, false), (p.hitPoints, ui.healthPacksText.text, packs, button.interactable));
        p.hitPoints = 30;
        ui.ConsumeHealthPack();
        Assert.Equal(30, p.hitPoints);
        Assert.Equal(3, s.sound.buttonClicked.plays);
    }

    /// <summary>
    /// cycle lists the weapon numbers expected after each press from gun 1. With only gun 3 owned,
    /// "313" goes 1 to 3 to 1 to 3. With no extra guns, every press stays on 1.
    /// </summary>
    [Theory]
    [InlineData(false, true, "313")]
    [InlineData(true, false, "212")]
    [InlineData(false, false, "111")]
    public void Rule_WeaponCycleSkipsUnownedGuns(bool gun2, bool gun3, string cycle)
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.gun2, gun2 ? 1 : 0);
        PlayerPrefs.SetInt(MyPlayerPrefs.gun3, gun3 ? 1 : 0);
        var i = Play().input;
        foreach (var no in cycle)
        {
            i.change_weapon();
            // Subtracting '0' turns the digit character into its number.
            Assert.Equal(no - '0', i.weaponNo);
        }
    }

    /// <summary>
    /// held lists the expected hold flags in the order L, R, F, S, B. At (-0.2, 0.3) nothing is
    /// held, but (-0.25, 0.35) holds left and forward. 0.8 forward does not sprint, while 0.85
    /// does, and -0.35 holds back.
    /// </summary>
    [Theory]
    [InlineData(-0.2f, 0.3f, "")]
    [InlineData(-0.25f, 0.35f, "LF")]
    [InlineData(0.25f, 0.8f, "RF")]
    [InlineData(0, 0.85f, "FS")]
    [InlineData(0, -0.35f, "B")]
    public void Rule_JoystickThresholds(float h, float v, string held)
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.controlsSelected, 1);
        var s = Play();
        var i = s.input;
        Drag(s.joystick, h, v);
        Engine.Frame();
        Assert.Equal(held, (i.leftHold ? "L" : "") + (i.rightHold ? "R" : "") + (i.forwardHold ? "F" : "")
            + (i.sprintHold ? "S" : "") + (i.backHold ? "B" : ""));
    }

    /// <summary>
    /// With 10000 coins, finishing level 1 adds 180 coins to reach 10180 and unlocks level 2. With
    /// 10001 coins, no coins are added, and finishing level 0 with 3 already unlocked leaves 3.
    /// </summary>
    [Theory]
    [InlineData(10000, 1, 1, 10180, 2)]
    [InlineData(10001, 0, 3, 10001, 3)]
    public void Rule_CoinCapAndUnlock(int coins, int level, int unlocked, int coinsAfter, int unlockedAfter)
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, coins);
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, unlocked);
        var s = Play(level);
        // totalCriminals is indexed by level, so setting killCount to that entry meets the
        // completion condition.
        s.gameHandler.killCount = s.gameHandler.totalCriminals[level];
        s.levelCompleteCaller.callLevelComplete();
        Engine.Run(1.1f);
        Assert.True(s.ui.levelCompleteDialogue.activeSelf);
        Assert.Equal((unlockedAfter, coinsAfter), (PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked), PlayerPrefs.GetInt(MyPlayerPrefs.coins)));
    }

    /// <summary>
    /// Each row gives a level and the video flag, then the expected next level, assault mode,
    /// buy-dialog skip, scene and screen. The video flag must always end up false. Level 18 stays
    /// at 18 and turns on assault mode. The video route keeps the level and goes to screen 2.
    /// </summary>
    [Theory]
    [InlineData(5, false, 6, false, true, 1, 1)]
    [InlineData(6, false, 7, false, false, 1, 1)]
    [InlineData(11, false, 12, false, true, 1, 1)]
    [InlineData(12, false, 13, false, false, 1, 1)]
    [InlineData(18, false, 18, true, false, 2, 0)]
    [InlineData(4, true, 4, true, false, 1, 2)]
    public void Rule_NextRoutes(int level, bool video, int next, bool assault, bool skipBuy, int scene, int screen)
    {
        var s = Play(level);
        MyGameConstants.isWatchVideo = video;
        s.ui.nextButtonClicked();
        Assert.Equal((next, assault, skipBuy, scene, screen, false), (MyGameConstants.currentLevel, MyGameConstants.isAssaultMode,
            MyGameConstants.shouldSkipBuyDialog, MyGameConstants.sceneToLoad, MyGameConstants.takeToScreen, MyGameConstants.isWatchVideo));
    }

    /// <summary>
    /// With the loading screen active, escape held and one kill short, then complete, both fail
    /// calls and a drowning by a non-player collider, no dialogue may show before 3.9 seconds. Only
    /// the message of the fail call with false is expected by 4.1 seconds.
    /// </summary>
    [Fact]
    public void Rule_LateScreensAreGuarded()
    {
        var s = Play(1);
        var g = s.gameHandler;
        s.loading.SetActive(true);
        Input.SetKey(KeyCode.Escape, true);
        g.killCount = g.totalCriminals[1] - 1;
        s.levelCompleteCaller.callLevelComplete();
        g.levelFailHandler(false);
        g.levelFailHandler(true);
        var water = Scenes.Add<DrownEffect>("Water", s.root);
        water.uiHandlerScript = s.ui;
        water.SendMessage("OnTriggerEnter", s.camera.AddComponent<Collider>());
        Engine.Run(3.9f);
        Assert.False(s.ui.levelCompleteDialogue.activeSelf);
        Assert.False(s.ui.levelFailDialogue.activeSelf);
        Assert.False(s.ui.PauseDialogue.activeSelf);
        Engine.Run(0.2f);
        Assert.StartsWith("Oh shoot!", s.ui.levelFailText.text);
    }
}
