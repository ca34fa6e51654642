/*
 * Runs a star-rating popup. Tapping a star fills it and every star before it, and enables OK,
 * which marks the player as rated and starts the Google Play in-app review flow. Each time the
 * popup is shown, the stars and OK reset.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Google.Play.Review;
using DG.Tweening;

public class UIRating : MonoBehaviour
{
    [SerializeField] private Button[] starBtns;
    [SerializeField] private Sprite[] starSprites;
    [SerializeField] private Button okBtn;
    [SerializeField] private Button closeBtn;

    private int _starCount;
    private ReviewManager _reviewManager;
    private PlayReviewInfo _playReviewInfo;

    private void Start()
    {
        for (int i = 0; i < starBtns.Length; i++)
        {
            // This is a per-iteration copy, because a lambda capturing the for-loop variable would
            // see its final value, starBtns.Length.
            int i1 = i;
            starBtns[i].onClick.AddListener(() => OnSelectStars(i1));
        }

        closeBtn.onClick.AddListener(ClosePopup);
        okBtn.onClick.AddListener(OpenInAppReview);
    }

    private void OnEnable()
    {
        _starCount = 0;
        okBtn.interactable = false;
        foreach (var star in starBtns)
        {
            // starSprites[1] marks an unselected star and starSprites[0] a selected one, as
            // OnSelectStars shows.
            star.GetComponent<Image>().sprite = starSprites[1];
        }
    }

    private void OnSelectStars(int id)
    {
        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        okBtn.interactable = true;
        for (int i = 0; i <= id; i++)
        {
            starBtns[i].GetComponent<Image>().sprite = starSprites[0];
        }

        for (int i = id + 1; i < starBtns.Length; i++)
        {
            starBtns[i].GetComponent<Image>().sprite = starSprites[1];
        }

        // id is zero-based, so tapping the third star (id 2) fills three stars and stores 3.
        _starCount = id + 1;
    }

    /// <summary>
    /// Records the review as done and saves it so the flag persists. The review flow runs on the
    /// GameManager, so it goes on after this popup hides.
    /// </summary>
    private void OpenInAppReview()
    {
        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        gameObject.SetActive(false);
        GameManager.Ins.PlayerRated = true;
        PlayerPrefs.Save();
        GameManager.Ins.StartCoroutine(IRequestReviewPopup());
    }

    private IEnumerator IRequestReviewPopup()
    {
        _reviewManager = new ReviewManager();
        var requestFlowOperation = _reviewManager.RequestReviewFlow();
        yield return requestFlowOperation;
        // If either step fails, the flow ends silently, and the player stays marked as rated
        // either way.
        if (requestFlowOperation.Error != ReviewErrorCode.NoError)
        {
            yield break;
        }

        _playReviewInfo = requestFlowOperation.GetResult();
        // The review info from the request step is needed to launch the dialog.
        var launchFlowOperation = _reviewManager.LaunchReviewFlow(_playReviewInfo);
        yield return launchFlowOperation;
        if (launchFlowOperation.Error != ReviewErrorCode.NoError)
        {
            yield break;
        }
    }

    private void ClosePopup()
    {
        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        gameObject.SetActive(false);
    }
}
