/*
 * Gives each test a fresh engine with its own persistent-data folder, no remote config source and
 * reset static flags, and records every log message in Logs so tests can assert on analytics and
 * sound lines. Tests move the game forward only through Tick, RunUntil and Touch, each of which
 * steps Engine one frame at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine, an empty PlayerPrefs folder and no remote config server.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Logs = new List<string>();
    /// <summary>
    /// A new GUID for each test instance means saved player data never leaks between tests.
    /// </summary>
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG", null);
        // The static inited flag is cleared through reflection so remote config starts
        // uninitialised for every test.
        typeof(FirebaseRemoteConfig).GetField("inited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        FirebaseUtils.firebaseStatus = FirebaseUtils.FirebaseStatus.Init;
        BadCollect.inTuto = false;
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
    }

    private void OnLog(string message, string stackTrace, LogType type) => Logs.Add(message);

    protected static void Tick(int frames = 1, float deltaTime = 1 / 30f)
    {
        for (int i = 0; i < frames; i++) Engine.Tick(deltaTime);
    }

    protected static bool RunUntil(Func<bool> done, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames && !done(); i++) Tick();
        // done is asked once more after the loop, so a condition met on the last allowed frame
        // still counts; 600 frames are 20 s of game time.
        return done();
    }

    /// <summary>
    /// Launches the game as the start does and runs it up to the main scene's HUD.
    /// </summary>
    protected static void LaunchToMainScene()
    {
        Scenes.Launch();
        RunToMainScene();
    }

    protected static void RunToMainScene()
    {
        Assert.True(RunUntil(() => MapController.instance != null && MapController.instance.GetCurrentMapLevel() != null
            && UnityEngine.Object.FindObjectOfType<LoadingScreen>() == null));
    }

    protected static void Touch()
    {
        Input.mousePressed = true;
        Tick();
        Input.mousePressed = false;
        Tick();
    }
}
