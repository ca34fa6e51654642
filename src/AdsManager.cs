using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Plain stand-in for the ad network, which can't be had here: no ad is shown. A rewarded video
/// reports watched after adDuration; the app-open ad raises GameConfig's two events, shown now and
/// closed after adDuration.
/// </summary>
public class AdsManager : Singleton<AdsManager>
{
    [SerializeField] private float adDuration = 1f;

    public void Video(string placement, Action<bool> onDone)
    {
        Logger.Log("Rewarded video " + placement);
        DOVirtual.DelayedCall(adDuration, () => onDone?.Invoke(true));
    }

    public void ShowAppOpenAd()
    {
        Logger.Log("App open ad");
        GameConfig.OnDoneAdLoadAOA?.Invoke();
        DOVirtual.DelayedCall(adDuration, () => GameConfig.OnClosedAOA?.Invoke());
    }
}
