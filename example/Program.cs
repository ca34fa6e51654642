// The start: Unity's part as host. Loads LoadingScene, runs frames at 30 per second until the main
// scene's HUD waits for a touch, touches the screen once, and prints what the game logs.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("-- scene " + scene.name + " loaded");
Scenes.Launch();
int frame = 0;
bool Run(Func<bool> until, int maxFrames)
{
    for (int i = 0; i < maxFrames && !until(); i++, frame++) Engine.Tick(1 / 30f);
    return until();
}

bool ready = Run(() => MapController.instance != null && MapController.instance.GetCurrentMapLevel() != null
    && UnityEngine.Object.FindObjectOfType<LoadingScreen>() == null, 600);
if (!ready) throw new Exception("the main scene did not come up");
Console.WriteLine($"-- main scene after {frame} frames; touch to play");
Input.mousePosition = new Vector3(540, 960);
Input.mousePressed = true;
Engine.Tick(1 / 30f);
Input.mousePressed = false;
Run(() => false, 30);
Console.WriteLine($"-- {UIController.Ins.gamePlay.levelTxt.text} started on map {MapController.Ins.GetCurrentMapLevel().name}");
