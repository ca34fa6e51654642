/*
 * Represents one shop slot for a skin. OnShow binds its sprite, index and callbacks, and leaves
 * the slot unlocked and marked equipped only for skin 0; the owner then sets its markers by
 * passing relevant indices. A click reports the index to the select callback, and also to the
 * not-unlocked callback while the slot is locked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public GameObject equipped;
    public GameObject lockGo;

    public GameObject chooseOpenGo;
    public Image skinIm;
    public Button skinBtn;

    int skinIndex;
    Action<int> onSelectSkin;
    Action<int> onSelectNotUnlockSkin;
    bool isUnlock;

    private void Start()
    {
        skinBtn.onClick.AddListener(OnSelectSkin);
    }

    void OnSelectSkin()
    {
        onSelectSkin?.Invoke(skinIndex);
        if (!isUnlock)
        {
            onSelectNotUnlockSkin?.Invoke(skinIndex);
        }
    }

    public void OnShow(Sprite info, int index, Action<int> callback, Action<int> onSelectNotUnlock)
    {
        onSelectSkin = callback;
        onSelectNotUnlockSkin = onSelectNotUnlock;
        skinIndex = index;
        OnChangeSelectSkin(0);
        OnChangeOnBuy(0);
        OnChangeSelectNotUnlockSkin(0);
        skinIm.sprite = info;
    }

    public void OnChangeSelectSkin(int index)
    {
        bool isEquipped = index == skinIndex;

        if (equipped != null)
            equipped.SetActive(isEquipped);
    }

    public void OnChangeSelectNotUnlockSkin(int index)
    {
        chooseOpenGo.SetActive(!isUnlock && index == skinIndex);
    }

    public void OnChangeOnBuy(int index)
    {
        // Any non-negative index counts as unlocked, so callers pass -1 to lock the slot.
        isUnlock = index >= 0;
        lockGo.SetActive(!isUnlock);
    }
}
