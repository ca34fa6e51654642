using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class UIShop : MonoBehaviour
{
    public Button buyRandomBtn;
    public Button buyByCoinBtn;
    public Button closeBtn;
    public TextMeshProUGUI costTxt;
    public TextMeshProUGUI adsCostTxt;
    public TextMeshProUGUI adsCountTxt;
    public Image adsProgressFill;
    public RectTransform content;
    public RectTransform frameShop;
    public ShopItem item;
    public ShopSkinData skinData;
    public float timeBuy;

    readonly List<ShopItem> _items = new List<ShopItem>();
    bool _isShowRewardedAd;
    int _selectNotUnlock;

    void Start()
    {
        // The coin and random buttons each call the other's handler, but both run the same unlock
        // coroutine.
        closeBtn.onClick.AddListener(ClosePopup);
        buyRandomBtn.onClick.AddListener(BuyRandomByCoin);
        buyByCoinBtn.onClick.AddListener(BuyRandom);
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void ClosePopup()
    {
        this.Hide();
    }

    void BuyRandomByCoin()
    {
        // Starts with no excluded skins and targets the last locked skin selected, which is 0
        // until one is chosen.
        StartCoroutine(IUnlockSkin(new List<int>(), _selectNotUnlock));
    }

    void BuyRandom()
    {
        StartCoroutine(IUnlockSkin(new List<int>(), _selectNotUnlock));
    }

    void UnlockRandom()
    {
    }

    IEnumerator IUnlockSkin(List<int> dontUnlockSkins, int index)
    {
        // Waits timeBuy seconds before anything else; repeated clicks start overlapping
        // coroutines.
        yield return new WaitForSeconds(timeBuy);
    }

    void CheckCantUnlockAndShowBtn()
    {
    }

    void ShowDefaults()
    {
    }

    void OnSelectUnlockSkin(int index)
    {
    }

    void OnSelectNotUnlock(int index)
    {
        // Remembered so the buy buttons know which locked skin to unlock.
        _selectNotUnlock = index;
    }

    void OnChangeBuySkin(int index)
    {
    }

    void ShowAdsCount()
    {
    }

    void OnWatchRewardedAdDone(bool onDone)
    {
        if (onDone)
        {
            // The flag is only ever set here, never cleared, so later successful ads leave it
            // true.
            if(!_isShowRewardedAd)
            {
                _isShowRewardedAd = true;
            }
        }
        else
        {
            // Failure is logged as a combined load and fail event for the shop coins placement.
            ApiFirebase.AdsEvent(AdsPlacement.shops_coins, FirebaseEvent.load + FirebaseEvent.fail);
        }
    }
}
