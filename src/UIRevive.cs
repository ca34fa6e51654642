/*
 * Shows a revive offer with a countdown after the player fails. Open pops the ad button in and
 * drains the timer over timeRevive seconds, then calls Skip, which opens the Resurrection screen.
 * A finished ad instead closes the offer and continues the map. skipFirstAd is set after a revive
 * by ad and makes the next Open pass straight through to Skip.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class UIRevive : MonoBehaviour
{
    public Button skipBtn;
    public Button reviveWithAdsBtn;
    public Image timeProgressIm;
    public int timeRevive;
    public int timeShowSkipBtn;
    private Sequence reviveSeq;
    private Tween reviveAdsTween;
    [SerializeField] private bool skipFirstAd;
    private void Start()
    {
        skipBtn.onClick.AddListener(Skip);
        reviveWithAdsBtn.onClick.AddListener(ShowAdsForRevive);
    }

    private void ShowAdsForRevive()
    {
        AdsManager.Ins.Video("ReviveButton", (onDone) =>
        {
            if (onDone)
            {
                // Marks that a revive was already used, so the next Open goes straight to Skip.
                skipFirstAd = true;
                reviveAdsTween?.Kill();
                UIController.Ins.CloseUI(UIID.Revive);
                MapController.Ins.ContinueMap();
            }
        });
    }

    private void Skip()
    {
        skipFirstAd = false;

        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        
        UIController.Ins.CloseUI(UIID.Revive);


        SceneController.Ins.followTarget = false;
        Camera.main.GetComponent<Transition>().gpTrs = null;
        reviveAdsTween?.Kill();
        reviveSeq?.Kill();

        UIController.Ins.OpenUI(UIID.Resurrection);
    }

    public void Open()
    {
        HapticManager.Ins.MediumImpact();
        timeProgressIm.fillAmount = 1;
        reviveSeq?.Kill();
        reviveAdsTween?.Kill();
        reviveSeq = DOTween.Sequence();
        // A zero-length scale hides the button at once before the pop-in.
        reviveWithAdsBtn.GetComponent<RectTransform>().DOScale(Vector3.zero, 0f);
        
        if (skipFirstAd)
        {
            Skip();
        }
        else
        {
            reviveSeq.Join(reviveWithAdsBtn.GetComponent<RectTransform>().DOScale(new Vector3(1.1f, 1.1f),
                0.05f));
            reviveSeq.Join(reviveWithAdsBtn.GetComponent<RectTransform>().DOScale(Vector3.one, 0.05f).SetDelay(0.05f));
            // Counts from timeRevive down to 0 over timeRevive seconds. With 5, the fill is 0.5
            // after 2.5 s.
            reviveAdsTween = DOVirtual.Float(timeRevive, 0, timeRevive, value => { timeProgressIm.fillAmount = value / timeRevive; })
                .OnComplete(Skip);
        }
    }
}
