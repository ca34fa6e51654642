/*
 * Shows a win reward with an arrow that sweeps between minBorder and maxBorder. Skip grants the
 * base reward and opens Victory. A finished ad instead grants the base times the multiplier whose
 * rangeValues entry lies closest to the arrow's last position. The skip button appears only after
 * timeShowSkipBtn seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using System.Collections.Generic;

public class UIRewardPanel : MonoBehaviour
{
    public RectTransform arrowTrs;
    public TextMeshProUGUI rewardTxt;
    public Button showRewardBtn;
    public Button skipBtn;
    public List<int> multiplyValues;
    public List<float> rangeValues;
    public float minBorder;
    public float maxBorder;
    public float moveTime;
    public int timeShowSkipBtn;
    private Tween rewardTween;
    private Tween skipTween;
    private int baseRewardValue;
    public int BaseRewardValue => baseRewardValue;
    private float currentValue;
    private Sequence rewardSeq;

    private void Start()
    {
        skipBtn.onClick.AddListener(Skip);
        showRewardBtn.onClick.AddListener(ShowAdsForReward);
    }

    private void Skip()
    {
        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        UIController.Ins.CloseUI(UIID.RewardPanel);

        UIController.Ins.OpenUI(UIID.Victory);

        GameManager.Ins.PlayerCoin += baseRewardValue;
        PlayerPrefs.Save();
    }
    private float cacheValue;

    private void ShowAdsForReward()
    {
        AdsManager.Ins.Video("WinMul", (isDone) =>
        {
            if (isDone)
            {
                // multiplyValues must have an entry for every index of rangeValues.
                int rewardValue = baseRewardValue * multiplyValues[GetIndexOfValue(cacheValue)];

                GameManager.Ins.PlayerCoin += rewardValue;

                PlayerPrefs.Save();

                UIController.Ins.CloseUI(UIID.RewardPanel);
                UIController.Ins.OpenUI(UIID.Victory);
            }
        });
    }

    public void Open(int rewardValue)
    {
        baseRewardValue = rewardValue;
        rewardTxt.text = baseRewardValue.ToString();
        skipBtn.gameObject.SetActive(false);
        skipTween?.Kill();
        skipTween = DOVirtual.DelayedCall(timeShowSkipBtn, () => skipBtn.gameObject.SetActive(true));

        rewardTween?.Kill();
        rewardSeq?.Kill();
        currentValue = minBorder;
        cacheValue = 0;
        arrowTrs.DORepeatableMove(new Vector3(maxBorder, 0, 0), new Vector3(minBorder, 0, 0), moveTime, true);
        rewardTween = DOVirtual.Float(currentValue, maxBorder, moveTime, value =>
       {
           arrowTrs.localPosition = new Vector3(currentValue, 0, 0);
           // cacheValue takes the value from before this update, so it lags the tween by one step.
           cacheValue = currentValue;
           currentValue = value;

           // At the end of the sweep, the arrow pops to 1.5 and back.
           if (rewardTween.ElapsedPercentage() == 1)
           {
               rewardSeq = DOTween.Sequence();
               rewardSeq.Join(arrowTrs.DOScale(new Vector3(1.5f, 1.5f), 0.1f));
               rewardSeq.Append(arrowTrs.DOScale(Vector3.one, 0.1f));
           }

       });
    }

    private int GetIndexOfValue(float v)
    {
        // Maps v to its position along the range, guesses the nearest lower entry, then picks
        // whichever neighbour is closer; the guess assumes ascending, evenly spaced entries.
        // Example with {-200, -100, 0, 100, 200} and v = 30: (230 / 400) * 4 = 2.3, so left is 2
        // and right is 3, and since 30 is nearer 0 than 100, it returns 2.
        float elapsedPer = (v - rangeValues[0]) / (rangeValues[^1] - rangeValues[0]);
        int left = Mathf.Clamp(Mathf.FloorToInt(elapsedPer * (rangeValues.Count - 1)), 0, rangeValues.Count - 1);
        int right = left + 1;

        // At the top end, such as v = 200, there is no right neighbour, so left is returned.
        if (left > rangeValues.Count - 2)
            return left;

        return Mathf.Abs(v - rangeValues[right]) < Mathf.Abs(v - rangeValues[left]) ? right : left;
    }
}
