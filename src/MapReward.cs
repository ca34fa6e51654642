/*
 * Shows reward progress by copying GameManager's PlayerRewardProgress into an image's fill amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapReward : Singleton<MapReward>
{
    [SerializeField] private Image progressFill;

    public void UpdateProgress()
    {
        progressFill.fillAmount = GameManager.Ins.PlayerRewardProgress;
    }
}
