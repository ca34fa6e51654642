/*
 * Drives the in-game HUD: a coin counter, a three-segment level progress bar, the level label, and
 * the buttons that open the settings and skin popups. While enabled, it follows GameManager's
 * coin-change event and counts the label up to the new total. StartGame hides the swipe hint, sets
 * the level label from a segment icon and resets the bar through UpdateProgress.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public partial class UIGamePlay : MonoBehaviour
{
    public Image gameProgressIm;
    public TextMeshProUGUI levelTxt;
    public Image[] progressLevelIms;
    public ParticleSystem[] completeEffects;
    public Button settingBtn;
    public Button skinBtn;
    public GameObject removeAds;
    public GameObject swipeToPlayGo;
    public TextMeshProUGUI moneyTxt;
    public float[] progressForLevel;
    public WomboText wombo;
    public GameObject alertGo;
    public Transform moneyHolderTrs;
    public bool isHasIAP;

    public float moneyTime;
    private Tween _moneyTween;
    private int _lastMoney;
    private Sequence _moneySequence;

    private void Start()
    {
        settingBtn.onClick.AddListener(ShowSettingPopup);
        skinBtn.onClick.AddListener(ShowSkinPopup);

    }

    /// <summary>
    /// Shows the coins and follows their changes while the HUD is shown.
    /// </summary>
    private void OnEnable()
    {
        _lastMoney = GameManager.Ins.PlayerCoin;
        moneyTxt.text = _lastMoney.ToString();
        GameManager.Ins.OnPlayerCoinChange += OnPlayerChangeCoin;
        removeAds.SetActive(!GameManager.Ins.IsRemoveAds);
    }

    private void OnDisable()
    {
        GameManager.Ins.OnPlayerCoinChange -= OnPlayerChangeCoin;
    }

    private void ShowSkinPopup()
    {
        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        HapticManager.Ins.MediumImpact();
        UIController.Ins.OpenUI(UIID.SkinPopup);
    }
    /// <summary>
    /// OnEnable reads the same flag, so the button stays hidden on later shows.
    /// </summary>
    public void RemoveAds()
    {
        removeAds.gameObject.SetActive(false);
        GameManager.Ins.IsRemoveAds = true;
        PlayerPrefs.Save();
        this.isHasIAP = false;
    }

    private void ShowSettingPopup()
    {
        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        HapticManager.Ins.MediumImpact();
        UIController.Ins.OpenUI(UIID.Setting);
    }

    private void OnPlayerChangeCoin(int coin)
    {
        moneyTxt.text = coin.ToString();
        // Killing a running tween skips its OnComplete, so _lastMoney keeps the last finished
        // value and the next count starts from there.
        if (_moneyTween != null)
            _moneyTween.Kill();
        // Counts over moneyTime seconds with floored steps. For example, from 100 to 150 the label
        // runs 100, 101 … 150, and only then is 150 stored.
        _moneyTween = DOVirtual.Float(_lastMoney, coin, moneyTime, value =>
        {
            moneyTxt.text = Mathf.FloorToInt(value).ToString();
        }).OnComplete(() => _lastMoney = coin);
    }

    public void SetDefaults()
    {
        progressForLevel = new float[progressLevelIms.Length];
    }

    /// <summary>
    /// progress is a percentage. Example with progressForLevel {30, 70} and progress 50: the second
    /// branch fills segment 0 to 1 and segment 1 to (50 - 30) / (70 - 30) = 0.5.
    /// </summary>
    private void UpdateProgress(int progress)
    {
        gameProgressIm.DOFillAmount(progress / 100f, 0.25f);
        if (progress < progressForLevel[0])
        {
            progressLevelIms[0].DOFillAmount(progress / progressForLevel[0], 0.25f);
            SetCompleteIcon(0, progress >= 100);
        }
        else if (progress < progressForLevel[1])
        {
            progressLevelIms[0].DOFillAmount(1, 0.25f);
            SetCompleteIcon(0, true);
            progressLevelIms[1].DOFillAmount((progress - progressForLevel[0]) /
                (progressForLevel[1] - progressForLevel[0]), 0.25f);
            SetCompleteIcon(1, progress >= 100);
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                progressLevelIms[i].DOFillAmount(1, 0.25f);
                SetCompleteIcon(i, true);
            }
            // The last segment spans from the second boundary to 100, so progress 85 with a
            // boundary of 70 fills it to 15 / 30 = 0.5.
            progressLevelIms[2].DOFillAmount((progress - progressForLevel[1]) /
                (100 - progressForLevel[1]), 0.25f);
            SetCompleteIcon(2, progress >= 100);
        }
    }

    /// <summary>
    /// Plays the icon's complete effect once its segment is complete.
    /// </summary>
    public void SetCompleteIcon(int index, bool isComplete)
    {
        if (isComplete && !completeEffects[index].isPlaying)
            completeEffects[index].Play();
    }

    public void StartGame()
    {
        swipeToPlayGo.gameObject.SetActive(false);
        Transform levelIcon = progressLevelIms[0].transform;
        // Takes the first icon whose preceding boundary is not 100, and otherwise icon 0. With
        // {100, 60} it picks icon 2.
        for (int i = 1; i < progressLevelIms.Length; i++)
        {
            if (progressForLevel[i - 1] != 100)
            {
                levelIcon = progressLevelIms[i].transform;
                break;
            }
        }
        // The icon's second child must hold integer text, or int.Parse throws.
        levelTxt.text = "Level " + (int.Parse(levelIcon.GetChild(1).
            GetComponent<TextMeshProUGUI>().text) + 1);
        UpdateProgress(0);
        HapticManager.Ins.MediumImpact();

        gameProgressIm.transform.parent.gameObject.SetActive(true);
    }

    public void PlayMoneyScale()
    {
        _moneySequence?.Kill();
        _moneySequence = DOTween.Sequence();
        // The delay makes the holder grow to 1.3 over 0.1 s and then shrink back over the next 0.1
        // s. Killing the old sequence first restarts the pulse on repeated calls.
        _moneySequence.Join(moneyHolderTrs.DOScale(Vector3.one * 1.3f, 0.1f));
        _moneySequence.Join(moneyHolderTrs.DOScale(Vector3.one, 0.1f).SetDelay(0.1f));
    }
}
