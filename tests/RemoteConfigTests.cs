/*
 * Checks remote config loading during launch: with a server file the fetched values are copied
 * before OnLoaded fires, without one the local defaults stay and loading still ends, and an app
 * open ad holds loading until it closes. Also checks that analytics events wait for Firebase and
 * that attribution and exception reports are logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using _GAME.Scripts;
using UnityEngine;
using Xunit;

public class RemoteConfigTests : GameTest
{
    private void UseServer(bool showAppOpenAd)
    {
        Directory.CreateDirectory(DataPath);
        var file = Path.Combine(DataPath, "server.json");
        // The values are written as a JSON file in the test's data folder and
        // FIREBASE_REMOTE_CONFIG is pointed at it; the base constructor clears that variable, so
        // tests that skip this have no server.
        File.WriteAllText(file, "{\"TIME_BETWEEN_INTER\": 45, \"LEVELS_SET\": \"9,8\", \"SHOW_ADS_AOA\": " + (showAppOpenAd ? "true" : "false") + "}");
        Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG", file);
    }

    [Fact]
    public void FetchedValuesAreCopiedBeforeLoadingEnds()
    {
        UseServer(false);
        Scenes.Launch();
        Tick();
        float seenOnLoaded = -1;
        // The handler is attached after one frame and reads timeBetweenInter at the moment
        // OnLoaded fires.
        FirebaseRemoteConfig.Ins.OnLoaded += () => seenOnLoaded = FirebaseRemoteConfig.Ins.timeBetweenInter;

        RunToMainScene();

        Assert.Equal(45, seenOnLoaded);
        Assert.Equal("9,8", FirebaseRemoteConfig.Ins.levelsSet);
        Assert.Single(Logs, "RCOnLoaded");
        Assert.True(FirebaseUtils.IsReady());
    }

    [Fact]
    public void WithoutServerLocalValuesStayAndPlayerDataEndsLoading()
    {
        Scenes.Launch();
        Tick(3);

        var loading = UnityEngine.Object.FindObjectOfType<LoadingScreen>();
        Assert.Equal("1,2,3", FirebaseVariable.Ins.GetVariableDic()["LEVELS_SET"]);
        // Without a server the fetch is reported as a failure, yet config still counts as loaded.
        Assert.Equal(Firebase.RemoteConfig.LastFetchStatus.Failure, Firebase.RemoteConfig.FirebaseRemoteConfig.DefaultInstance.Info.LastFetchStatus);
        Assert.True(FirebaseRemoteConfig.Ins.IsLoaded());
        Assert.True(Scenes.Get<UnityEngine.UI.Image>(loading, "progressIm").gameObject.activeSelf);
        Tick(10);
        Assert.StartsWith("Loading", Scenes.Get<TMPro.TextMeshProUGUI>(loading, "loadingTxt").text);
        // Nothing was fetched, so levelsSet stays null while FirebaseVariable keeps its local
        // LEVELS_SET.
        Assert.Null(FirebaseRemoteConfig.Ins.levelsSet);
        Assert.Contains(FirebaseRemoteConfig.Ins.GetAllFields(), f => f.Name == "isShowAOA");
        RunToMainScene();
        Assert.Single(Logs, "RCOnLoaded");
    }

    [Fact]
    public void AppOpenAdHoldsLoadingUntilItCloses()
    {
        UseServer(true);
        Scenes.Launch();
        Tick();
        float closedAt = -1;
        GameConfig.OnClosedAOA += () => closedAt = Time.time;

        RunToMainScene();

        Assert.Contains("App open ad", Logs);
        // The bar's loadingTime (1.5 s) and the deferred load's second both start once the ad closes.
        Assert.InRange(Time.time - closedAt, 2.5f, 3f);
    }
}

public class AnalyticsTests : GameTest
{
    [Fact]
    public void EventsWaitForFirebaseThenGoOutInOrderWithTheirParameters()
    {
        AnalyticUtils.LogEvent("first", new Dictionary<string, object> { { "level", 3 } });
        AnalyticUtils.LogEvent(EventName.SHOW_RETRY);
        Assert.Contains("LogEvent first | level=3", Logs);
        // Before Firebase is ready, events are only logged locally.
        Assert.DoesNotContain(Logs, l => l.StartsWith("[FirebaseAnalytics]"));

        FirebaseUtils.Ins.Init();

        // Init sends the held events in the order they were logged; an event with no parameters
        // ends with a space.
        Assert.Equal(new[] { "[FirebaseAnalytics] first level=3", "[FirebaseAnalytics] SHOW_RETRY " },
            Logs.FindAll(l => l.StartsWith("[FirebaseAnalytics]")));
        AnalyticUtils.LogEvent("now");
        // After init an event goes out at once.
        Assert.Contains("[FirebaseAnalytics] now ", Logs);
    }

    [Fact]
    public void AttributionAndExceptionsAreReported()
    {
        var appsFlyer = new GameObject("AppsFlyer");
        appsFlyer.SetActive(false);
        // The object stays inactive while its private key and app id are set, so the SDK starts
        // with them when it is switched on.
        Scenes.Set(appsFlyer.AddComponent<AppsFlyerInit>(), "appsFlyerKey", "key", "iosAppId", "42");
        appsFlyer.SetActive(true);
        AppsFlyerInit.LogEvent("af_level", new Dictionary<string, object> { { "level", 2 } });
        CustomException.Fire("Shop", "no skin");

        Assert.Contains("[AppsFlyer] initSDK key 42", Logs);
        Assert.Contains("[AppsFlyer] af_level level=2", Logs);
        Assert.Contains("Shop: no skin", Logs);
        // Fire logs the message as Shop: no skin and also sends it as an exception event.
        Assert.Contains("LogEvent exception | log=Shop: no skin", Logs);
    }
}
