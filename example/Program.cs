using UnityEngine;

/// <summary>
/// The start: the engine's part, playing one pass through the main menu and a mission, step by step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var menu = Scenes.BuildMainMenu();
        Engine.Frame();
        Step("Main menu opens, music playing: " + menu.sound.MainMenuMusic.isPlaying);
        // The intro animation's events.
        menu.intro.playAnim();
        menu.intro.playOtherAnims();
        Step("Intro shows the play button: " + menu.menu.playButton.activeSelf);

        menu.menu.playButtonClicked();
        Engine.Frame();
        Step("Play: level selection open: " + menu.levelSelectionPanel.activeSelf);
        menu.levels[0].startIt();
        Step("Level 1 chosen: weapon selection open: " + menu.gunSelection.activeSelf);

        // What the weapon selection's play button does: gun 1, then the loading screen.
        MyGameConstants.gunNo = 1;
        MyGameConstants.sceneToLoad = Scenes.GamePlayIndex;
        menu.loading.SetActive(true);
        Engine.Run(7.1f);
        Step("Loading asks for scene " + Engine.requestedScene);

        var game = Scenes.BuildGamePlay();
        Engine.Run(2.1f);
        Step("GamePlay, level " + (game.gameHandler.currentLevel + 1) + ", gun " + game.weapons.currentWeapon + ", objective shown: " + game.ui.ObjectiveDialogue.activeSelf);
        for (var i = 0; i < 1000 && !game.ui.okButton.activeSelf; i++)
        {
            Engine.Frame();
        }
        Step("Objective typed: " + game.ui.objText.text);
        game.ui.okButtonClicked();
        if (game.ui.controlsSelection.activeSelf)
        {
            Step("Controls selection: buttons, then close");
            Engine.Frame();
            game.controlsSettings.ButtonsButtonClicked();
            game.controlsSettings.CrossButtonClicked();
            Engine.Run(2);
            Step("Tutorial: " + game.tutorial.tutorialText.text + "; skipped");
            game.tutorial.SkipButtonTutorialClicked();
        }
        Step("Controls show: fire " + game.ui.controls[1].activeSelf + ", walk " + game.ui.controls[9].activeSelf);

        // Enemy code counts each criminal down.
        for (var i = 0; i < game.gameHandler.totalCriminals[0]; i++)
        {
            game.gameHandler.killCount++;
            game.gameHandler.UpdateCriminalCountUI();
            Step("Criminals down: " + game.ui.criminalCount.text);
        }
        game.levelCompleteCaller.callLevelComplete();
        Engine.Run(1.1f);
        Step("Level complete dialogue: " + game.ui.levelCompleteDialogue.activeSelf);
        Engine.Run(3);
        Step("Coins counted up to " + game.ui.coinsTextLevelComplete.text);
        Step("coins " + PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + ", levels unlocked " + PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked, 0));
    }

    static void Step(string text)
    {
        System.Console.WriteLine(text);
    }
}
