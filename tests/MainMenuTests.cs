/*
 * Drives the main menu scene built by Scenes.BuildMainMenu through its buttons and dialogues,
 * advancing the engine with Engine.Frame and Engine.Run and checking which panels are active,
 * which animation clips were played, what PlayerPrefs hold, which scene index was requested, and
 * which ad calls reached ConsoliAds.Instance. Each test begins from the reset done by the GameTest
 * constructor. Timed checks bracket a moment with two runs, for example 0.9 s then 0.2 s more, so
 * that a change must come after the first run and by the end of the second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    /// <summary>
    /// Counts how many times the ad stub recorded exactly this request, such as "showBanner" or
    /// "showAd 1".
    /// </summary>
    static int Asked(string what)
    {
        return ConsoliAds.Instance.asked.Count(a => a == what);
    }

    /// <summary>
    /// A level reads as locked when its second child (index 1) is active; a level with fewer than
    /// two children makes GetChild throw.
    /// </summary>
    static bool Locked(startLevel level)
    {
        return level.transform.GetChild(1).gameObject.activeSelf;
    }

    /// <summary>
    /// Screen 0 is the main menu, 1 the gun selection and 2 the level selection, as the three
    /// activeSelf checks below show.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void Job01_MainMenuOpens(int screen)
    {
        // The saved music volume of 0.7 has to reach whichever of the two tracks is playing on the
        // opening screen.
        PlayerPrefs.SetFloat(MyPlayerPrefs.musicValue, 0.7f);
        MyGameConstants.takeToScreen = screen;
        var s = Scenes.BuildMainMenu();
        Engine.Frame();

        Assert.Equal(screen == 0, s.mainMenu.activeSelf);
        Assert.Equal(screen == 1, s.gunSelection.activeSelf);
        Assert.Equal(screen == 2, s.levelSelectionPanel.activeSelf);
        Assert.Equal(screen == 0, s.sound.MainMenuMusic.isPlaying);
        Assert.Equal(screen != 0, s.sound.SelectionScreenMusic.isPlaying);
        Assert.Equal(0.7f, (screen == 0 ? s.sound.MainMenuMusic : s.sound.SelectionScreenMusic).volume);
        // The banner is asked for between 4.9 and 5.1 seconds after start, and only once.
        Engine.Run(4.9f);
        Assert.Equal(0, Asked("showBanner"));
        Engine.Run(0.2f);
        Assert.Equal(1, Asked("showBanner"));

        s.introAnimation.PlayLogoAnimation();
        s.introAnimation.PlayButtonAnimation();
        // The stub records a Play call with no clip as "", so this means the default clip played
        // exactly once.
        Assert.Equal(new[] { "" }, s.introAnimation.logo.GetComponent<Animation>().played);
        Assert.Equal(new[] { "" }, s.menu.playButton.GetComponent<Animation>().played);
        // playAnim shows the play button but leaves it non-interactable; playOtherAnims then shows
        // the other buttons and makes play usable.
        s.intro.playAnim();
        Assert.True(s.menu.playButton.activeSelf);
        Assert.False(s.menu.playButton.GetComponent<Button>().interactable);
        s.intro.playOtherAnims();
        Assert.True(s.menu.aboutUsbutton.activeSelf && s.menu.settingsButton.activeSelf && s.menu.storeButton.activeSelf);
        Assert.True(s.menu.playButton.GetComponent<Button>().interactable);

        // Held for 1.5 s: one ad, then one more once the second has passed; none off the menu.
        Input.SetKey(KeyCode.Escape, true);
        Engine.Run(1.5f);
        Assert.Equal(screen == 0 ? 2 : 0, Asked("showExitAd"));
    }

    [Fact]
    public void Job02_MainMenuDialogues()
    {
        var s = Scenes.BuildMainMenu();
        var m = s.menu;
        Engine.Frame();
        // Play moves from the main menu to level selection and switches from the menu music to the
        // selection music.
        m.playButtonClicked();
        Assert.True(s.levelSelectionPanel.activeSelf);
        Assert.False(s.mainMenu.activeSelf);
        Assert.False(s.sound.MainMenuMusic.isPlaying);
        Assert.True(s.sound.SelectionScreenMusic.isPlaying);

        // Three dialogues are opened and then closed; each close plays a leaving clip and leaves
        // the dialogue active until later.
        m.storeButtonUp();
        m.showAboutUsDialogue();
        m.showSettingDialogue();
        Assert.True(s.storeDialogue.activeSelf && s.aboutUsDialogue.activeSelf && s.settings.settingsDialogue.activeSelf);
        m.crossClicked2();
        m.backToMmClicked();
        s.settings.CrossButtonClicked();
        Assert.Equal(new[] { "storeDialogueGone" }, s.storeDialogue.GetComponent<Animation>().played);
        Assert.Equal(new[] { "aboutUsAnim", "aboutUsAnimGone" }, s.aboutUsDialogue.GetComponent<Animation>().played);
        Assert.Equal(new[] { "settingGoneAnim" }, s.settings.settingsDialogue.GetComponent<Animation>().played);
        // About-us hides between 0.9 and 1.1 s, while store and settings stay up past 1.1 s and
        // are hidden by 1.6 s.
        Engine.Run(0.9f);
        Assert.True(s.aboutUsDialogue.activeSelf);
        Engine.Run(0.2f);
        Assert.False(s.aboutUsDialogue.activeSelf);
        Assert.True(s.storeDialogue.activeSelf && s.settings.settingsDialogue.activeSelf);
        Engine.Run(0.5f);
        Assert.False(s.storeDialogue.activeSelf || s.settings.settingsDialogue.activeSelf);

        // Each of the five link and more-apps buttons plays the click sound once.
        var clicks = s.sound.buttonClicked.plays;
        m.fb();
        m.yt();
        m.gplus();
        m.tw();
        m.moreAppsButton();
        Assert.Equal(clicks + 5, s.sound.buttonClicked.plays);
    }

    [Fact]
    public void Job03_SettingsAndSound()
    {
        var s = Scenes.BuildMainMenu();
        var set = s.settings;
        Engine.Frame();
        // With nothing saved, the sliders start at 0.4 for music and 0.8 for sound.
        Assert.Equal(0.4f, set.musicSlider.value);
        Assert.Equal(0.8f, set.soundSlider.value);
        s.menu.showSettingDialogue();
        // The slider value is set first because the change handlers read it from the slider; music
        // goes to both menu tracks.
        set.musicSlider.value = 0.2f;
        set.MusicSliderValueChanged();
        set.soundSlider.value = 0.5f;
        set.SoundSliderValueChanged();
        Assert.Equal(0.2f, s.sound.MainMenuMusic.volume);
        Assert.Equal(0.2f, s.sound.SelectionScreenMusic.volume);
        set.JoystickButtonClicked();
        Assert.Equal(0.5f, s.sound.buttonClicked.volume);
        Assert.True(set.joystickImage.enabled && !set.buttonsImage.enabled && MyGameConstants.isJoystick);
        // The joystick choice is saved as 1 and buttons as 0; reading with a default of 1 proves
        // the 0 was really stored.
        Assert.Equal(1, PlayerPrefs.GetInt(MyPlayerPrefs.controlsSelected));
        set.ButtonsButtonClicked();
        Assert.True(set.buttonsImage.enabled && !set.joystickImage.enabled && !MyGameConstants.isJoystick);
        Assert.Equal(0, PlayerPrefs.GetInt(MyPlayerPrefs.controlsSelected, 1));
        set.RateUsClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));

        // In GamePlay: the music slider sets the gameplay track; the controls-only choice and
        // cross work without sounds and start the tutorial; the pause settings' cross turns it off.
        MyGameConstants.sceneToLoad = 2;
        // The gameplay scene picks up the 0.2 and 0.5 volumes chosen in the menu above.
        var g = Scenes.BuildGamePlay();
        Assert.Equal(0.2f, g.sound.musicValue);
        Assert.Equal(0.5f, g.sound.soundValue);
        Engine.Frame();
        g.ui.okButtonClicked();
        // The controls-only dialogue may be left without a sound manager.
        g.controlsSettings.soundManager = null;
        g.controlsSettings.ButtonsButtonClicked();
        g.controlsSettings.CrossButtonClicked();
        // Closing controls selection starts the tutorial, saves 1 under controlsSelection and
        // hides the dialogue once its leaving clip has had 1.6 s.
        Assert.True(g.tutorialObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(MyPlayerPrefs.controlsSelection));
        Assert.Equal(new[] { "settingGoneAnim" }, g.ui.controlsSelection.GetComponent<Animation>().played);
        Engine.Run(1.6f);
        Assert.False(g.ui.controlsSelection.activeSelf);

        g.ui.showPauseDialogue();
        g.ui.SettingsButtonClicked();
        Engine.Frame();
        var p = g.ui.SettingsDialog.GetComponent<Settings>();
        // The pause settings slider opens at the 0.2 saved earlier; moving it to 0.6 changes only
        // the gameplay track, and the menu track stays at 1.
        Assert.Equal(0.2f, p.musicSlider.value);
        p.musicSlider.value = 0.6f;
        p.MusicSliderValueChanged();
        Assert.Equal(0.6f, g.sound.gp.volume);
        Assert.Equal(1f, g.sound.MainMenuMusic.volume);
        p.CrossButtonClicked();
        Assert.False(p.gameObject.activeSelf);
    }

    [Fact]
    public void Job04_LevelSelectionFollowsUnlockedLevels()
    {
        // With 2 saved as levels unlocked, indices 0 to 2 of the 19 levels are open and 3 to 18
        // are locked.
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 2);
        var s = Scenes.BuildMainMenu();
        var l = s.levelSelection;
        s.menu.playButtonClicked();
        Engine.Frame();

        for (var i = 0; i < 19; i++)
        {
            Assert.Equal(i > 2, Locked(s.levels[i]));
        }
        // A locked level opens the locked dialogue rather than gun selection.
        s.levels[5].startIt();
        Assert.True(l.levelLockedDialog.activeSelf);
        Assert.False(s.gunSelection.activeSelf);
        l.OkButtonLevelLockedDialogClicked();
        Assert.Equal(new[] { "notEnoughCoinsGone" }, l.levelLockedDialog.GetComponent<Animation>().played);
        Engine.Run(0.9f);
        Assert.True(l.levelLockedDialog.activeSelf);
        Engine.Run(0.2f);
        Assert.False(l.levelLockedDialog.activeSelf);

        // Back asks for one ad and requests the main menu scene.
        l.backButtonPressed();
        Assert.Equal(1, Asked("showAd 1"));
        Assert.Equal(Scenes.MainMenuIndex, Engine.requestedScene);

        // Assault mode is turned off first, so the check below shows that starting level 1 turns
        // it back on.
        MyGameConstants.isAssaultMode = false;
        s.levels[1].startIt();
        Assert.Equal(1, MyGameConstants.currentLevel);
        Assert.True(MyGameConstants.isAssaultMode);
        Assert.True(s.gunSelection.activeSelf && s.shopManager.activeSelf);
        Assert.False(s.levelSelectionPanel.activeSelf);
    }

    [Fact]
    public void Job05_UnlockAllLevels()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 3);
        MyGameConstants.takeToScreen = 2;
        var s = Scenes.BuildMainMenu();
        var l = s.levelSelection;
        Engine.Frame();

        // Without a paid purchase, unlock all changes nothing: 3 levels stay unlocked and level 4
        // stays locked.
        l.unloackAllUp();
        Assert.Equal(3, PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked));
        Assert.True(l.unlockAll.activeSelf);
        Assert.True(Locked(s.levels[4]));

        // After the next purchase is marked as paid, all 19 levels are unlocked and both offer
        // buttons are hidden.
        PELDERIXInAppPurchases.PayNextPurchaseForTest();
        l.unloackAllUp();
        Assert.Equal(19, PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked));
        Assert.False(l.unlockAll.activeSelf || l.watchVideoBonus.activeSelf);
        Assert.DoesNotContain(s.levels, Locked);
    }

    [Fact]
    public void Job06_WatchVideoRewards()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 4);
        var s = Scenes.BuildMainMenu();
        var w = s.watchVideo;
        Engine.Frame();

        // From no saved coins, one rewarded video gives 100, and the coin label shows it.
        w.WatchVideoCoinsClicked();
        Assert.Equal(100, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
        Assert.Equal("100", s.coinText.text);

        w.WatchVideoBonusClicked();
        Assert.True(w.sheet.activeSelf && MyGameConstants.isWatchVideo);
        Assert.Equal(Scenes.GamePlayIndex, Engine.requestedScene);
        Assert.Equal(Scenes.GamePlayIndex, MyGameConstants.sceneToLoad);
        // The bonus picks the level itself; the check accepts any index from 6 to 18 inclusive.
        Assert.InRange(MyGameConstants.currentLevel, 6, 18);

        // Both values are put back to their start values (-1 means no scene is requested) so the
        // checks below prove that WatchVideoPlayClicked sets them itself.
        Engine.requestedScene = -1;
        MyGameConstants.sceneToLoad = 1;
        w.WatchVideoPlayClicked(s.levels[12].gameObject);
        Assert.Equal(Scenes.GamePlayIndex, Engine.requestedScene);
        Assert.Equal(12, MyGameConstants.currentLevel);
        Assert.Equal(Scenes.GamePlayIndex, MyGameConstants.sceneToLoad);
        Assert.False(MyGameConstants.isAssaultMode);

        // With no video ready, the not-available dialogue appears and the coins stay at 100.
        ConsoliAds.Instance.videoAvailable = false;
        w.WatchVideoCoinsClicked();
        Assert.True(w.watchVideoNotAvailable.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
        w.OkButtonNoAdAvailableDialogClicked();
        Assert.Equal(new[] { "notEnoughCoinsGone" }, w.watchVideoNotAvailable.GetComponent<Animation>().played);
        Engine.Run(1.1f);
        Assert.False(w.watchVideoNotAvailable.activeSelf);
    }

    [Fact]
    public void Job07_LoadingScreenLetsTheSceneInAfterSevenSeconds()
    {
        var s = Scenes.BuildMainMenu();
        Engine.Frame();
        MyGameConstants.sceneToLoad = Scenes.GamePlayIndex;
        s.loading.SetActive(true);
        // The loading screen requests the scene between 6.9 and 7.1 s after it is shown, through
        // allowSceneActivation on the async load.
        Engine.Run(6.9f);
        Assert.Equal(-1, Engine.requestedScene);
        Engine.Run(0.2f);
        Assert.Equal(Scenes.GamePlayIndex, Engine.requestedScene);
    }

    [Theory]
    [InlineData(15, true, true)]
    [InlineData(16, false, true)]
    [InlineData(18, false, false)]
    public void LevelSelection_HidesBonusFrom16AndUnlockAllFrom18(int unlocked, bool bonus, bool unlockAll)
    {
        // The three cases put the limits at 16 unlocked for the bonus button and 18 for unlock
        // all.
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, unlocked);
        MyGameConstants.takeToScreen = 2;
        var s = Scenes.BuildMainMenu();
        Engine.Frame();
        Assert.Equal(bonus, s.levelSelection.watchVideoBonus.activeSelf);
        Assert.Equal(unlockAll, s.levelSelection.unlockAll.activeSelf);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void Settings_ShowsSavedControlChoiceAtStart(int saved, bool joystick)
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.controlsSelected, saved);
        // isJoystick starts opposite to the saved choice, so the last check proves that the menu's
        // start code copies the saved value.
        MyGameConstants.isJoystick = !joystick;
        var s = Scenes.BuildMainMenu();
        Engine.Frame();
        Assert.Equal(joystick, s.settings.joystickImage.enabled);
        Assert.Equal(!joystick, s.settings.buttonsImage.enabled);
        Assert.Equal(joystick, MyGameConstants.isJoystick);
    }
}
