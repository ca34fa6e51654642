/*
 * Checks how MapController picks map files for levels, lays out stages, moves the shadow, scales
 * effects and tracks the current stage, and also covers input events, collider hits and the
 * obstacle tutorial. Most tests read the map's private _stages list through the Stages property
 * and the player's animator through PlayerExtension.Animator.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    private static List<StageScript> Stages => Scenes.Get<List<StageScript>>(MapController.Ins, "_stages");

    [Fact]
    public void LevelsPickTheirMapsInOrderAndWrapPastMetaFiles()
    {
        LaunchToMainScene();
        var map = MapController.Ins;
        var levels = Directory.GetFiles(Path.Combine(Application.dataPath, "Resources", "Levels"));
        // A .meta file is written beside each level file, so the folder holds extra entries that
        // the map choice has to skip.
        foreach (var file in levels) File.WriteAllText(file + ".meta", "guid: 0");

        try
        {
            // Levels 0 and 1 both get Map1, levels 2 and 3 get Map2 and Map3, and level 4 wraps
            // back to Map1.
            Assert.Equal(new[] { "Map1", "Map1", "Map2", "Map3", "Map1" },
                new[] { 0, 1, 2, 3, 4 }.Select(level => map.InitMap(level).name));
        }
        finally
        {
            // The extra files are removed even when the assert fails, so the shared Resources
            // folder is left as it was.
            foreach (var file in levels) File.Delete(file + ".meta");
        }
    }

    [Fact]
    public void StagesAreSpacedFromZStartAndBonusPlayersHidden()
    {
        LaunchToMainScene();

        MapController.Ins.InitMap(3);

        // Stages start at z 10 and sit 30 apart.
        Assert.Equal(new[] { 10f, 40f, 70f }, Stages.Select(s => s.transform.position.z));
        // Only the first stage's player is hidden.
        Assert.Equal(new[] { false, true, true }, Stages.Select(s => s.player.gameObject.activeSelf));
        Assert.Equal(3, Stages[1].player.Animator().GetInteger("AnimNumber"));
        GameManager.Ins.PlayerCurLevel = 60;
        // Level 60 counts as a bonus level and level 3 does not.
        Assert.True(MapController.Ins.GetCurrentMapLevel().isBonusLevel);
        GameManager.Ins.PlayerCurLevel = 3;
        Assert.False(MapController.Ins.GetCurrentMapLevel().isBonusLevel);
    }

    [Fact]
    public void ShadowMovesAtTheMapSpeedAndPullsPlayersBack()
    {
        LaunchToMainScene();
        var shadow = Scenes.Get<GameObject>(MapController.Ins, "objShadow").transform;
        float startZ = shadow.position.z;

        Tick(30);

        // The shadow moves 4 units a second, so 30 frames (1 s) add 4 to its z.
        Assert.Equal(startZ + 4 * 30 / 30f, shadow.position.z, 3);
        var player = Stages[1].player.transform;
        MapController.Ins.UpdatePlayerShadow();
        Tick(5);
        // After UpdatePlayerShadow the player is pulled back with it: 5 frames at 4 units a second
        // leave the player about 0.67 behind the shadow.
        Assert.Equal(shadow.position.z - 4 * 5 / 30f, player.position.z, 1);
    }

    [Fact]
    public void StageIndexFxScaleAndContinue()
    {
        LaunchToMainScene();
        var map = MapController.Ins;

        Assert.Equal(1f, map.GetScaleSizeForFx(0));
        // Stage index 2 gives 1.2 squared but index 5 only 1.2 cubed, so the scale does not grow
        // by 1.2 at every stage.
        Assert.Equal(1.2f * 1.2f, map.GetScaleSizeForFx(2), 4);
        Assert.Equal(1.2f * 1.2f * 1.2f, map.GetScaleSizeForFx(5), 4);
        Stages[0].SetPlayerStopMove(true);
        Assert.Equal(0, Stages[0].player.Animator().speed);
        map.ContinueMap();
        Assert.Equal(1, Stages[0].player.Animator().speed);
        Assert.Equal(0, map.GetIndexCurrentStage());
        map.RemoveStage(Stages[0]);
        // Once the current stage is removed, the index reads -1.
        Assert.Equal(-1, map.GetIndexCurrentStage());
    }
}

public class InputAndTutorialTests : GameTest
{
    [Fact]
    public void TouchRaisesDownDragUpWithWorldPoints()
    {
        LaunchToMainScene();
        var seen = new List<string>();
        InputController.doMouseDown += p => seen.Add("down " + p);
        InputController.doMouseDrag += (start, p) => seen.Add("drag " + p);
        InputController.doMouseUp += p => seen.Add("up " + p);

        Input.mousePosition = new Vector3(1080, 1920);
        Input.mousePressed = true;
        Tick(2);
        Input.mousePressed = false;
        Tick();

        // A touch at 1080, 1920 becomes the world point (2.81, 5, 0); two pressed frames raise
        // down and then drag, and the release raises up, one of each.
        Assert.Equal(new[] { "down (2.81, 5.00, 0.00)", "drag (2.81, 5.00, 0.00)", "up (2.81, 5.00, 0.00)" }, seen);
    }

    [Fact]
    public void OverColliderOnlyWhereAnActiveColliderLies()
    {
        LaunchToMainScene();
        var box = new GameObject("Box").AddComponent<BoxCollider2D>();
        box.transform.position = new Vector3(2, 2, 0);

        // The box has Unity's default 1 by 1 size, so at (2, 2) it covers 1.5 to 2.5 on each axis:
        // (2.4, 1.6) is inside and (3, 2) is not.
        Assert.True(InputController.Ins.OverCollider(new Vector3(2.4f, 1.6f, 0)));
        Assert.False(InputController.Ins.OverCollider(new Vector3(3, 2, 0)));
        box.gameObject.SetActive(false);
        // An inactive collider is not hit, even at its centre.
        Assert.False(InputController.Ins.OverCollider(new Vector3(2, 2, 0)));
    }

    [Fact]
    public void ObstacleShowsTheHintTowardTheFreeSideOnce()
    {
        LaunchToMainScene();
        var tutorial = UIController.Ins.uiTutorial;
        var player = MapController.Ins.PlayerTutorial;
        var obstacle = new GameObject("Wall").AddComponent<Collider>();
        obstacle.tag = "Obstacle";
        obstacle.transform.position = new Vector3(1, 0, 0);

        player.gameObject.SendMessage("OnTriggerStay", obstacle);
        // Two stays are sent, yet the tutorial event is logged only once.
        player.gameObject.SendMessage("OnTriggerStay", obstacle);

        Assert.True(tutorial.gameObject.activeSelf && tutorial.IsOnShowTutorial);
        // The obstacle sits at x 1, and it is the left arrow that is shown.
        Assert.True(Scenes.Get<GameObject>(tutorial, "leftArrow").activeSelf);
        Assert.False(Scenes.Get<GameObject>(tutorial, "rightArrow").activeSelf);
        Assert.Single(Logs, "LogEvent SHOW_TUTORIAL | ");
        player.gameObject.SendMessage("OnTriggerExit", obstacle);
        Assert.False(tutorial.gameObject.activeSelf || tutorial.IsOnShowTutorial);
    }
}

internal static class PlayerExtension
{
    /// <summary>
    /// Reads the player's private animator field for tests that check its speed or parameters.
    /// </summary>
    public static Animator Animator(this PlayerController player) => Scenes.Get<Animator>(player, "animator");
}
