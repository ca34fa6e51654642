/*
 * Holds one level's tuning values and stage prefabs as an asset; isBonusLevel is true on every
 * 20th player level, such as 40, whose first stage is a bonus stage.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Map", menuName = "Scriptable Objects/MapLevel", order = 1)]
public class MapLevel : ScriptableObject
{
    public float fillRewardBox;
    public float speed;
    public int animationID;
    public int themeID;

    public float distanceStage;
    public float distanceWall;
    public int totalWall;

    public List<StageScript> stages;

    public bool isBonusLevel => GameManager.Instance.PlayerCurLevel % 20 == 0 && stages[0].IsBonusStage();
}
