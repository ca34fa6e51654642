/*
 * Checks that GameManager starts with first-run defaults and keeps every player value across an
 * engine restart, and that JsonHelper wraps lists in an Items object. It also checks that the HUD,
 * settings and rating screens update, save and redraw as their buttons and values change. Restarts
 * use Engine.Reset and a fresh launch while the test's DataPath stays the same, so only saved data
 * carries over.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerDataTests : GameTest
{
    [Fact]
    public void FirstRunDefaultsThenEveryValueSurvivesARestart()
    {
        LaunchToMainScene();
        var game = GameManager.Ins;
        // On first run there are no coins, the level is 1, sound is on and ads are not removed,
        // with only skin 0 unlocked.
        Assert.Equal((0, 1, true, false), (game.PlayerCoin, game.PlayerCurLevel, game.IsSoundOn, game.IsRemoveAds));
        Assert.Equal(new List<int> { 0 }, game.PlayerUnlockSkins);

        game.PlayerCoin = 250;
        game.PlayerUnlockSkins = new List<int> { 0, 2 };
        game.PlayerEquipSkinIndex = 2;
        game.PlayerCurLevel = 3;
        game.IsRemoveAds = true;
        game.IsSoundOn = false;
        // Turning sound off leaves 1 in the sound preference.
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Engine.Reset();
        LaunchToMainScene();

        game = GameManager.Ins;
        Assert.Equal((250, 2, 3, false, true), (game.PlayerCoin, game.PlayerEquipSkinIndex, game.PlayerCurLevel, game.IsSoundOn, game.IsRemoveAds));
        Assert.Equal(new List<int> { 0, 2 }, game.PlayerUnlockSkins);
        // Level 3 also brings back Map3 after the restart.
        Assert.Equal("Map3", MapController.Ins.GetCurrentMapLevel().name);
    }

    [Fact]
    public void JsonHelperWrapsAList()
    {
        string json = JsonHelper.ToJson(new List<int> { 4, 5 }, true);

        // Pretty-printed output still holds the Items key, and reading it back gives the same
        // list.
        Assert.Contains("\"Items\"", json);
        Assert.Equal(new List<int> { 4, 5 }, JsonHelper.FromJson<int>(json));
        // Compact output is only the single-field object.
        Assert.Equal("{\"Items\":[1]}", JsonHelper.ToJson(new List<int> { 1 }));
    }
}

public class HudTests : GameTest
{
    [Fact]
    public void CoinsCountUpAndRemoveAdsStaysHidden()
    {
        LaunchToMainScene();
        var hud = UIController.Ins.gamePlay;

        GameManager.Ins.PlayerCoin += 100;
        Tick(7);
        int shown = int.Parse(hud.moneyTxt.text);
        // After 7 frames the counter is partway, neither 0 nor the final 100; 10 more frames
        // finish it.
        Assert.InRange(shown, 1, 99);
        Tick(10);
        Assert.Equal("100", hud.moneyTxt.text);

        hud.RemoveAds();
        hud.gameObject.SetActive(false);
        // Reactivating the HUD redraws it, and the remove-ads button stays hidden.
        hud.gameObject.SetActive(true);
        Assert.False(hud.removeAds.activeSelf);
        Assert.True(GameManager.Ins.IsRemoveAds);
    }

    [Fact]
    public void ProgressFillsItsSegmentsAndPlaysCompleteEffects()
    {
        LaunchToMainScene();
        var hud = UIController.Ins.gamePlay;
        hud.progressForLevel = new float[] { 30, 70, 100 };

        // UpdateProgress is private and is called through reflection with a value of 50.
        typeof(UIGamePlay).GetMethod("UpdateProgress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(hud, new object[] { 50 });
        Tick(10);

        Assert.Equal(0.5f, hud.gameProgressIm.fillAmount, 3);
        Assert.Equal(1f, hud.progressLevelIms[0].fillAmount, 3);
        // With segment ends of 30, 70 and 100, a value of 50 fills the bar to 0.5, the first
        // segment fully and the second to (50 - 30) / (70 - 30) = 0.5.
        Assert.Equal(0.5f, hud.progressLevelIms[1].fillAmount, 3);
        Assert.True(hud.completeEffects[0].isPlaying);
        // Only the completed first segment plays its effect.
        Assert.False(hud.completeEffects[1].isPlaying);
    }

    [Fact]
    public void HudButtonsOpenTheirPopupsWithAClick()
    {
        LaunchToMainScene();
        var ui = UIController.Ins;

        ui.gamePlay.settingBtn.onClick.Invoke();
        ui.gamePlay.skinBtn.onClick.Invoke();

        Assert.True(ui.setting.gameObject.activeSelf && ui.shop.gameObject.activeSelf);
        Assert.Equal(2, Logs.FindAll(l => l == "PlayOneShot Click").Count);
        // Each of the two button clicks plays the click sound once and vibrates once.
        Assert.Equal(2, Logs.FindAll(l => l == "Handheld.Vibrate").Count);
        Assert.Contains("LogEvent MAIN_CLICK_SHOP | ", Logs);
    }
}

public class SettingsAndRatingTests : GameTest
{
    [Fact]
    public void EachToggleFlipsAppliesSavesAndRedraws()
    {
        LaunchToMainScene();
        var setting = UIController.Ins.setting;
        UIController.Ins.OpenUI(UIID.Setting);
        Tick();

        setting.soundBtn.onClick.Invoke();
        setting.musicBtn.onClick.Invoke();
        setting.vibrationBtn.onClick.Invoke();
        // Logs are cleared so that only the sound and haptic calls below are checked; with both
        // switched off, neither logs anything.
        Logs.Clear();
        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        HapticManager.Ins.MediumImpact();

        Assert.Empty(Logs);
        Assert.False(GameManager.Ins.IsSoundOn || GameManager.Ins.IsMusicOn || GameManager.Ins.IsVibrationOn);
        Assert.True(Scenes.Get<AudioSource>(SoundManager.Ins, "musicSource").mute);
        // Index 1 of each sprite pair is drawn for off and index 0 for on.
        Assert.Same(setting.soundSprites[1], setting.soundBtn.GetComponent<Image>().sprite);
        Assert.Same(setting.vibrationSprites[1], setting.vibrationBtn.GetComponent<Image>().sprite);

        setting.soundBtn.onClick.Invoke();
        Assert.True(GameManager.Ins.IsSoundOn);
        Assert.Same(setting.soundSprites[0], setting.soundBtn.GetComponent<Image>().sprite);
        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        Assert.Contains("PlayOneShot Click", Logs);
    }

    [Fact]
    public void RatingLightsStarsAndRunsTheReviewFlowToItsEnd()
    {
        LaunchToMainScene();
        var rating = UIController.Ins.uiRating;
        rating.gameObject.SetActive(true);
        Tick();
        var stars = Scenes.Get<Button[]>(rating, "starBtns");
        var sprites = Scenes.Get<Sprite[]>(rating, "starSprites");
        var ok = Scenes.Get<Button>(rating, "okBtn");
        Assert.False(ok.interactable);

        stars[2].onClick.Invoke();
        Assert.True(ok.interactable);
        // Pressing the third star lights stars one to three with sprite 0 and leaves the last two
        // on sprite 1.
        Assert.Equal(new[] { sprites[0], sprites[0], sprites[0], sprites[1], sprites[1] }, System.Array.ConvertAll(stars, s => s.GetComponent<Image>().sprite));
        ok.onClick.Invoke();
        Tick(3);

        Assert.False(rating.gameObject.activeSelf);
        Assert.Contains("[PlayReview] LaunchReviewFlow", Logs);
        Engine.Reset();
        LaunchToMainScene();
        // The rating is saved, so it survives the restart.
        Assert.True(GameManager.Ins.PlayerRated);
    }
}
