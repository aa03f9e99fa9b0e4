using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void Job04_LevelSelectionFollowsUnlockedLevels()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 2);
        var s = Scenes.BuildMainMenu();
        s.menu.playButtonClicked();
        Engine.Frame();

        for (var i = 0; i < 19; i++)
        {
            Assert.Equal(i > 2, s.levels[i].transform.GetChild(1).gameObject.activeSelf);
        }
        s.levels[5].startIt();
        Assert.True(s.levelSelection.levelLockedDialog.activeSelf);
        s.levels[1].startIt();
        Assert.Equal(1, MyGameConstants.currentLevel);
        Assert.True(s.gunSelection.activeSelf);
        Assert.False(s.levelSelectionPanel.activeSelf);
    }
}
