/*
 * Checks that a saved level of 2 in PlayerPrefs launches into MainScene on map Map2 with the swipe
 * prompt showing, and that one Touch hides the prompt, labels the level and logs the play event.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LaunchReachesTheSavedLevelAndTheFirstTouchStartsIt()
    {
        PlayerPrefs.SetInt("lv", 2);

        LaunchToMainScene();

        Assert.Equal("MainScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(Object.FindObjectOfType<GameManager>());
        Assert.Equal("Map2", MapController.Ins.GetCurrentMapLevel().name);
        Assert.True(UIController.Ins.gamePlay.swipeToPlayGo.activeSelf);

        Touch();

        Assert.False(UIController.Ins.gamePlay.swipeToPlayGo.activeSelf);
        Assert.Equal("Level 2", UIController.Ins.gamePlay.levelTxt.text);
        Assert.Contains("LogEvent PLAY_LEVEL | Level=2", Logs);
    }
}
