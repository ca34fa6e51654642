/*
 * Drives the end-of-level screens through the running game: the revive countdown and its ad, the
 * reward panel's multiplier sweep and skip, and the victory screen's box, bonus, continue and
 * retry paths. Each test launches to the main scene, opens a screen through
 * UIController.Ins.OpenUI and advances frames with Tick at 1/30 s each. It then checks which
 * objects are active, what GameManager.Ins saved and which analytics lines reached Logs. Buttons
 * are pressed by invoking onClick directly, so no input handling is involved.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ReviveTests : GameTest
{
    [Fact]
    public void CountdownRunsOutToTheLoseScreen()
    {
        LaunchToMainScene();
        var ui = UIController.Ins;
        // followTarget is set first so the test can see the lose path clear it again.
        SceneController.Ins.followTarget = true;

        ui.OpenUI(UIID.Revive);
        // 60 frames at 1/30 s are 2 s of game time; the fill is then checked to one decimal place.
        Tick(60);
        Assert.Equal(0.6f, ui.revive.timeProgressIm.fillAmount, 1);
        // 95 more frames carry the countdown past its end with no button pressed.
        Tick(95);

        Assert.False(ui.revive.gameObject.activeSelf || SceneController.Ins.followTarget);
        Assert.True(ui.endGame.gameObject.activeSelf && ui.endGame.loseUI.activeSelf && ui.endGame.retryBtn.gameObject.activeSelf);
        Assert.Contains("LogEvent SHOW_RETRY | ", Logs);
    }

    [Fact]
    public void AWatchedAdContinuesTheMapAndTheNextOpenSkips()
    {
        LaunchToMainScene();
        var ui = UIController.Ins;
        // Takes the first entry of the map's private _stages list and freezes it, so the ad's
        // continue has something to restart.
        var stage = Scenes.Get<System.Collections.Generic.List<StageScript>>(MapController.Ins, "_stages")[0];
        stage.SetPlayerStopMove(true);

        ui.OpenUI(UIID.Revive);
        Tick();
        ui.revive.reviveWithAdsBtn.onClick.Invoke();
        // 40 frames give the ad and the closing time to finish.
        Tick(40);

        Assert.False(ui.revive.gameObject.activeSelf || ui.endGame.gameObject.activeSelf);
        // An animator speed of 1 again shows the map was continued.
        Assert.Equal(1, stage.player.Animator().speed);
        // A second open right after a watched revive goes straight to the lose screen instead of
        // offering another revive.
        ui.OpenUI(UIID.Revive);
        Assert.True(ui.endGame.loseUI.activeSelf);
    }
}

public class RewardPanelTests : GameTest
{
    [Theory]
    [InlineData(0, 0)]
    [InlineData(140, 1)]
    [InlineData(160, 2)]
    [InlineData(330, 3)]
    [InlineData(400, 4)]
    public void MultiplierIsTheNearestRangeEntry(float value, int index)
    {
        LaunchToMainScene();
        var panel = UIController.Ins.rewardPanel;
        // With ranges 0, 100, 200, 300 and 400 the panel picks the closest entry: 140 is 40 from
        // 100 and 60 from 200, so index 1; 160 is nearer 200, so index 2; 330 gives 3.
        panel.rangeValues = new System.Collections.Generic.List<float> { 0, 100, 200, 300, 400 };

        // GetIndexOfValue is private, so it is reached through reflection, and its boxed int
        // result is compared with the expected index.
        Assert.Equal(index, typeof(UIRewardPanel).GetMethod("GetIndexOfValue", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { value }));
    }

    [Fact]
    public void AWatchedAdPaysBaseTimesTheMultiplierUnderTheArrowThenVictory()
    {
        LaunchToMainScene();
        var ui = UIController.Ins;
        ui.OpenUI(UIID.RewardPanel);
        // Open sets the base reward of 100 that the later payouts are measured against.
        ui.rewardPanel.Open(100);
        Tick(40);

        ui.rewardPanel.showRewardBtn.onClick.Invoke();
        Tick(40);

        // The sweep has ended at the right border, where the multiplier is 2.
        Assert.Equal(200, GameManager.Ins.PlayerCoin);
        Assert.False(ui.rewardPanel.gameObject.activeSelf);
        Assert.True(ui.endGame.gameObject.activeSelf && ui.endGame.winUi.activeSelf);
        // The victory screen's reward text shows the base 100 rather than the doubled payout.
        Assert.Equal(0.35f, GameManager.Ins.PlayerRewardProgress, 3);
        Assert.Equal("100", ui.endGame.rewardTxt.text);
    }

    [Fact]
    public void SkipPaysTheBaseThenVictory()
    {
        LaunchToMainScene();
        var ui = UIController.Ins;
        ui.OpenUI(UIID.RewardPanel);
        ui.rewardPanel.Open(100);
        Tick();
        // The skip button starts hidden and only appears about 2 s (61 more frames) later.
        Assert.False(ui.rewardPanel.skipBtn.gameObject.activeSelf);
        Tick(61);
        Assert.True(ui.rewardPanel.skipBtn.gameObject.activeSelf);

        ui.rewardPanel.skipBtn.onClick.Invoke();

        // Skipping pays the base 100 with no multiplier.
        Assert.Equal(100, GameManager.Ins.PlayerCoin);
        Assert.True(ui.endGame.gameObject.activeSelf && ui.endGame.winUi.activeSelf);
    }
}

public class EndGameTests : GameTest
{
    /// <summary>
    /// Seeds the ticket count, level and reward progress before opening the victory screen, then
    /// runs 40 frames so it settles; the default of three tickets lets tests that don't care about
    /// tickets still open the box with one.
    /// </summary>
    private static UIEndGame Win(int level, float progress, int tickets = 3)
    {
        LaunchToMainScene();
        GameManager.Ins.FreeTicketCount = tickets;
        GameManager.Ins.PlayerCurLevel = level;
        GameManager.Ins.PlayerRewardProgress = progress;
        UIController.Ins.OpenUI(UIID.Victory);
        Tick(40);
        return UIController.Ins.endGame;
    }

    [Fact]
    public void AFullBoxOpensWithATicketUnlocksASkinAndContinueLoadsTheNextLevel()
    {
        var endGame = Win(1, 0.8f);
        Assert.Equal("100%", endGame.progressTxt.text);
        // With a ticket in hand the box button shows the ticket icon, not the ad icon.
        Assert.True(endGame.freeTicketIm.activeSelf && !endGame.adsIm.activeSelf);

        endGame.openBoxByTicketOrAdsBtn.onClick.Invoke();
        Tick(40);

        // One ticket is spent, a second skin is unlocked and equipped, and the reward progress
        // starts over from zero.
        Assert.Equal(2, GameManager.Ins.FreeTicketCount);
        Assert.Equal(2, GameManager.Ins.PlayerUnlockSkins.Count);
        Assert.Equal(GameManager.Ins.PlayerUnlockSkins[1], GameManager.Ins.PlayerEquipSkinIndex);
        Assert.Equal(0, GameManager.Ins.PlayerRewardProgress);
        Assert.True(endGame.winFx.isPlaying);
        endGame.noThanksBtn.onClick.Invoke();
        Tick(5);
        // Continue goes through a loading screen, so the test waits for the next main scene before
        // reading the level.
        RunToMainScene();
        Assert.Equal(2, GameManager.Ins.PlayerCurLevel);
        Assert.Equal("Map2", MapController.Ins.GetCurrentMapLevel().name);
    }

    [Fact]
    public void WithoutTicketsTheBoxNeedsAnAd()
    {
        var endGame = Win(2, 0.7f, 0);

        Assert.True(endGame.adsIm.activeSelf && !endGame.freeTicketIm.activeSelf);
        endGame.openBoxByTicketOrAdsBtn.onClick.Invoke();
        // 80 frames leave room for the ad to play before the skin is granted.
        Tick(80);
        Assert.Equal(2, GameManager.Ins.PlayerUnlockSkins.Count);
    }

    [Fact]
    public void LevelThreeOpensTheBoxForFree()
    {
        var endGame = Win(3, 0.7f);

        // Level 3 shows its own free button and tutorial in place of the ticket-or-ad button.
        Assert.True(endGame.level3OpenBoxBtn.gameObject.activeSelf && endGame.level3Tutorial.activeSelf);
        Assert.False(endGame.openBoxByTicketOrAdsBtn.gameObject.activeSelf);
        endGame.level3OpenBoxBtn.onClick.Invoke();
        Tick(40);
        // The free level 3 box leaves the ticket count at its starting 3.
        Assert.Equal(3, GameManager.Ins.FreeTicketCount);
        Assert.Equal(2, GameManager.Ins.PlayerUnlockSkins.Count);
    }

    [Fact]
    public void BonusWaitsForTheAppToResume()
    {
        var endGame = Win(1, 0);
        Assert.True(endGame.rewardBonusBtn.gameObject.activeSelf && endGame.noThanksBtn.gameObject.activeSelf);

        endGame.rewardBonusBtn.onClick.Invoke();
        // SendMessage calls the component's OnApplicationPause as the engine would when the app
        // goes to the background; while paused, 40 frames pay nothing.
        endGame.gameObject.SendMessage("OnApplicationPause", true);
        Tick(40);
        Assert.Equal(0, GameManager.Ins.PlayerCoin);
        endGame.gameObject.SendMessage("OnApplicationPause", false);
        Tick();

        // Resuming pays the bonus of 100.
        Assert.Equal(100, GameManager.Ins.PlayerCoin);
    }

    [Fact]
    public void RetryKeepsTheLevel()
    {
        LaunchToMainScene();
        GameManager.Ins.PlayerCurLevel = 2;
        UIController.Ins.OpenUI(UIID.Resurrection);
        Tick();
        // The old map instance is kept to show that retry builds a fresh map.
        var oldMap = MapController.Ins;

        UIController.Ins.endGame.retryBtn.onClick.Invoke();
        Tick(5);
        RunToMainScene();

        Assert.NotSame(oldMap, MapController.Ins);
        Assert.Equal(2, GameManager.Ins.PlayerCurLevel);
        Assert.Equal("Map2", MapController.Ins.GetCurrentMapLevel().name);
        Assert.Contains("LogEvent CLICK_RETRY | ", Logs);
    }
}
