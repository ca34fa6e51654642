/*
 * Checks small shared helpers, alone or on the launched game: the object pool, number formatting,
 * the toast, safe-area anchoring, fades, combo and money effects, looping rotation, canvas scaling
 * and the admin panel. Components are often added to inactive objects so private fields can be set
 * before they enable; the object is then switched on and frames are ticked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : GameTest
{
    [Fact]
    public void PoolHandsBackADisabledItemElseANewOne()
    {
        var prefab = new GameObject("Coin");
        prefab.AddComponent<AutoDisableItem>().timeExist = 0.5f;
        var first = Poolers.Ins.GetObject(prefab, new Vector3(1, 2, 3), Quaternion.identity);
        // The first item is still active, so the pool has to create a second one.
        var second = Poolers.Ins.GetObject(prefab);
        Assert.NotSame(first, second);
        Assert.Equal(new Vector3(1, 2, 3).ToString(), first.m_transform.position.ToString());

        // 20 frames are about 0.67 s, past the item's 0.5 s lifetime, so it disables itself and
        // becomes the one the pool hands back.
        Tick(20);
        Assert.False(first.m_Obj.activeSelf);
        Assert.Same(first, Poolers.Ins.GetObject(prefab));
        Poolers.Ins.ClearPools();
        // A destroyed Unity object compares equal to null, which shows ClearPools destroyed the
        // pooled item.
        Assert.True(first == null);
    }

    [Fact]
    public void MoneyAndPercentReadAsAPlayerExpects()
    {
        // 999 stays as it is, 1500 becomes 1.5K, 2000000 becomes 2M and 0.5 becomes 50%.
        Assert.Equal(new[] { "999", "1.5K", "2M", "50%" }, new[] { 999.FormatMoney(), 1500.FormatMoney(), 2000000.FormatMoney(), 0.5f.FormatPer100() });
    }

    [Fact]
    public void ToastShowsThenHidesItself()
    {
        LaunchToMainScene();
        var toast = UIController.Ins.toast;

        toast.Show("Saved");
        Tick(9);
        Assert.True(toast.gameObject.activeSelf);
        Assert.Equal(("Saved", 1f), (toast.msgTxt.text, toast.group.alpha));
        // 35 more frames carry the toast past its display and fade, after which it deactivates
        // itself.
        Tick(35);
        Assert.False(toast.gameObject.activeSelf);
    }

    [Fact]
    public void SafeAreaAnchorsFollowTheNotchOnTheChosenAxes()
    {
        Screen.safeArea = new Rect(0, 0, 1080, 1800);
        var go = new GameObject("Panel", typeof(RectTransform));
        go.SetActive(false);
        var area = go.AddComponent<MySafeArea>();
        go.SetActive(true);
        Tick();
        var rect = go.GetComponent<RectTransform>();
        // vertical is off by default, so the top anchor stays at 1 even though the safe area is
        // shorter than the screen.
        Assert.Equal(1, rect.anchorMax.y);

        Scenes.Set(area, "vertical", true);
        area.UpdateSafeArea();
        // The screen's safe area is put back only after the update has read it.
        Screen.safeArea = new Rect(0, 0, Screen.width, Screen.height);

        // 1800 of the screen's 1920 pixels are safe, so the top anchor is 0.9375, while the full
        // width keeps x at 1.
        Assert.Equal(1800 / 1920f, rect.anchorMax.y, 4);
        Assert.Equal(1, rect.anchorMax.x);
    }

    [Fact]
    public void FadeInReachesOneAndCallsBackOnce()
    {
        var go = new GameObject("Fade");
        go.SetActive(false);
        var fade = go.AddComponent<FadeAnimation>();
        Scenes.Set(fade, "group", go.GetComponent<CanvasGroup>(), "fadeTime", 0.2f);
        int calls = 0;
        fade.AddCallBack(() => calls++);

        go.SetActive(true);
        // A fadeTime of 0.2 s is 6 frames, so 10 frames finish the fade.
        Tick(10);
        go.SetActive(false);
        go.SetActive(true);
        Tick(10);

        // The second enable fades again, but the callback is counted only once.
        Assert.Equal((1f, 1), (go.GetComponent<CanvasGroup>().alpha, calls));
    }

    [Fact]
    public void ComboTextAndMoneyEffects()
    {
        LaunchToMainScene();
        var wombo = UIController.Ins.gamePlay.wombo;
        var vfx = VfxController.Ins;
        var last = Scenes.Get<Transform[]>(vfx, "trailPoints")[2];
        last.position = new Vector3(0, 9, 0);
        // Start is sent again so the effect controller runs its setup after the trail point was
        // moved.
        vfx.gameObject.SendMessage("Start");

        wombo.Open();
        vfx.ShowFxCollectMoney(Vector3.one);
        vfx.ShowTrailCollectMoney(Vector3.zero);
        Assert.Contains(wombo.comboIm.sprite, wombo.comboSprites);
        Assert.Contains(Logs, l => l.StartsWith("PlayOneShot comboClips"));
        // The last trail point ends at height 5 rather than the 9 it was given.
        Assert.Equal(5f, last.position.y);
        Tick(17);

        Assert.InRange(UIController.Ins.gamePlay.moneyHolderTrs.localScale.x, 1.1f, 1.3f);
        Tick(10);
        Assert.False(wombo.gameObject.activeSelf);
    }

    [Fact]
    public void RotationAndResolutionRunAsWritten()
    {
        var go = new GameObject("Spinner");
        go.AddComponent<LoopRotateObject>().speed = 90;
        var scaler = go.AddComponent<CanvasScaler>();
        var resolution = go.AddComponent<MultiResolution>();
        resolution.scaler = scaler;
        resolution.baseWidth = 1080;
        resolution.baseHeight = 2400;

        Tick(30);

        // 90 degrees a second over 30 frames of 1/30 s turns the object 90 degrees about z.
        Assert.Equal(90, go.transform.localEulerAngles.z, 2);
        // The 1080 by 1920 test screen is wider for its height than the 1080 by 2400 base, and the
        // scaler ends up matching height fully.
        Assert.Equal(1, scaler.matchWidthOrHeight);
    }
}

public class AdminTests : GameTest
{
    [Fact]
    public void ThePasswordViewStaysClosedForAnyEntry()
    {
        LaunchToMainScene();
        var admin = UIController.Ins.uiAdmin;
        admin.gameObject.SetActive(true);
        var password = Scenes.Get<InputField>(admin, "ifPassword");

        password.text = "1234";
        // Some text and then an empty one are typed in; the password view stays shown and the
        // admin view never opens.
        password.text = "";

        Assert.True(Scenes.Get<GameObject>(admin, "objShowPW").activeSelf);
        Assert.False(Scenes.Get<GameObject>(admin, "objShowAdmin").activeSelf);
        Scenes.Get<Button>(admin, "btnClose").onClick.Invoke();
        Assert.False(admin.gameObject.activeSelf);
    }

    /// <summary>
    /// The first row saves level 5 and 7 walls as typed; in the second row nothing parses, so
    /// level, total walls and speed keep their values of 1, 3 and 4.
    /// </summary>
    [Theory]
    [InlineData("5", "7", "2", 5, 7, 8)]
    [InlineData("x", "", "y", 1, 3, 4)]
    public void TuningSavesTheLevelAndMapValuesThatParse(string level, string walls, string speed, int savedLevel, int savedWalls, float savedSpeed)
    {
        LaunchToMainScene();
        var admin = UIController.Ins.uiAdmin;
        admin.gameObject.SetActive(true);
        Assert.Equal("3", Scenes.Get<InputField>(admin, "ifForceTotalWall").text);

        Scenes.Get<InputField>(admin, "ifForceLevel").text = level;
        Scenes.Get<InputField>(admin, "ifForceTotalWall").text = walls;
        Scenes.Get<InputField>(admin, "ifSpeedMultiply").text = speed;
        // Deactivating the panel is what saves the typed values.
        admin.gameObject.SetActive(false);

        var map = MapController.Ins.GetCurrentMapLevel();
        Assert.Equal((savedLevel, savedWalls, savedSpeed), (GameManager.Ins.PlayerCurLevel, map.totalWall, map.speed));
    }
}
