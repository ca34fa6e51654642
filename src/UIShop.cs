/*
 * Runs the skin shop popup. On enable it builds one ShopItem per skin from a template, once only,
 * then refreshes every slot, the next price, the ad-count display and the buy buttons from
 * GameManager. Clicking an owned slot equips it, while clicking a locked slot remembers it as the
 * purchase target. Both buy buttons start a coroutine that waits timeBuy seconds, then pays the
 * current cost, unlocks the remembered skin or a random locked one, equips it and refreshes the
 * view.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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
    /// <summary>
    /// Holds the last locked skin clicked; it starts at 0, which IUnlockSkin replaces with a random
    /// pick once skin 0 is owned.
    /// </summary>
    int _selectNotUnlock;

    void Start()
    {
        closeBtn.onClick.AddListener(ClosePopup);
        buyRandomBtn.onClick.AddListener(BuyRandomByCoin);
        buyByCoinBtn.onClick.AddListener(BuyRandom);
    }

    /// <summary>
    /// One item per skin, made once from the template under content.
    /// </summary>
    void OnEnable()
    {
        if (_items.Count == 0)
        {
            for (int i = 0; i < skinData.infos.Count; i++)
            {
                ShopItem shopItem = Instantiate(item, content);
                shopItem.OnShow(skinData.infos[i], i, OnSelectUnlockSkin, OnSelectNotUnlock);
                _items.Add(shopItem);
            }
            // The template is hidden after cloning, so only the clones remain visible.
            item.gameObject.SetActive(false);
        }
        ShowDefaults();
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
        StartCoroutine(IUnlockSkin(new List<int>(), _selectNotUnlock));
    }

    void BuyRandom()
    {
        StartCoroutine(IUnlockSkin(new List<int>(), _selectNotUnlock));
    }

    void UnlockRandom()
    {
        StartCoroutine(IUnlockSkin(new List<int>(), -1));
    }

    public List<int> GetLockedSkins()
    {
        // Returns the indices missing from the player's unlocked list, e.g. 5 skins with 0 and 2
        // owned gives 1, 3, 4.
        return Enumerable.Range(0, skinData.infos.Count).Where(i => !GameManager.Ins.PlayerUnlockSkins.Contains(i)).ToList();
    }

    /// <summary>
    /// Unlocks the given locked skin, else a random locked one outside dontUnlockSkins.
    /// </summary>
    IEnumerator IUnlockSkin(List<int> dontUnlockSkins, int index)
    {
        yield return new WaitForSeconds(timeBuy);
        List<int> lockedSkins = GetLockedSkins().Where(i => !dontUnlockSkins.Contains(i)).ToList();
        // These checks run after the wait, so nothing happens when coins fall short or every
        // allowed skin is already owned by then.
        if (!skinData.IsEnoughCoin() || lockedSkins.Count == 0) yield break;
        // An index that is owned, excluded or -1 falls back to a random locked skin.
        if (!lockedSkins.Contains(index))
            index = lockedSkins[Random.Range(0, lockedSkins.Count)];

        // The cost is read before the skin is added, since GetCost depends on how many skins are
        // owned.
        GameManager.Ins.PlayerCoin -= skinData.GetCost();
        List<int> unlocks = GameManager.Ins.PlayerUnlockSkins;
        unlocks.Add(index);
        // Writes the list back through the property after the add.
        GameManager.Ins.PlayerUnlockSkins = unlocks;
        GameManager.Ins.PlayerEquipSkinIndex = index;
        OnChangeBuySkin(index);
    }

    void CheckCantUnlockAndShowBtn()
    {
        bool canUnlock = GetLockedSkins().Count > 0 && skinData.IsEnoughCoin();
        buyRandomBtn.interactable = canUnlock;
        buyByCoinBtn.interactable = canUnlock;
    }

    /// <summary>
    /// Owned skins unlocked, the equipped one marked, the next price, the ads count and the buy buttons.
    /// </summary>
    void ShowDefaults()
    {
        for (int i = 0; i < _items.Count; i++)
        {
            // Owned slots get their own index, which unlocks them; all others get -1, which locks
            // them.
            _items[i].OnChangeOnBuy(GameManager.Ins.PlayerUnlockSkins.Contains(i) ? i : -1);
            _items[i].OnChangeSelectSkin(GameManager.Ins.PlayerEquipSkinIndex);
        }
        costTxt.text = skinData.GetCost().ToString();
        ShowAdsCount();
        CheckCantUnlockAndShowBtn();
    }

    void OnSelectUnlockSkin(int index)
    {
        if (!GameManager.Ins.PlayerUnlockSkins.Contains(index)) return;
        GameManager.Ins.PlayerEquipSkinIndex = index;
        foreach (var shopItem in _items)
            shopItem.OnChangeSelectSkin(index);
    }

    void OnSelectNotUnlock(int index)
    {
        _selectNotUnlock = index;
    }

    void OnChangeBuySkin(int index)
    {
        ShowDefaults();
    }

    void ShowAdsCount()
    {
        int cost = skinData.GetCostBuyByAds();
        adsCountTxt.text = GameManager.Ins.WatchAdsCount + "/" + cost;
        // E.g. 2 ads watched with 4 skins owned fills the bar to 0.5.
        adsProgressFill.fillAmount = (float)GameManager.Ins.WatchAdsCount / cost;
    }

    void OnWatchRewardedAdDone(bool onDone)
    {
        if (onDone)
        {
            if(!_isShowRewardedAd)
            {
                _isShowRewardedAd = true;
            }
        }
        else
        {
            ApiFirebase.AdsEvent(AdsPlacement.shops_coins, FirebaseEvent.load + FirebaseEvent.fail);
        }
    }
}
