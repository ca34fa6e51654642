/*
 * Drives the skin shop popup through its button handlers after launching to the main scene, then
 * checks coins, unlocked and equipped skin indices, item markers and cost text. Each shop test
 * sets the balance through OpenShop, reads private fields by reflection via Scenes.Get, and gives
 * purchases frames with Tick.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Coins are set before the popup opens, and one Tick passes before the private _items list is
    /// read.
    /// </summary>
    private static List<ShopItem> OpenShop(int coins)
    {
        LaunchToMainScene();
        GameManager.Ins.PlayerCoin = coins;
        UIController.Ins.OpenUI(UIID.SkinPopup);
        Tick();
        return Scenes.Get<List<ShopItem>>(UIController.Ins.shop, "_items");
    }

    [Fact]
    public void BuyALockedSkinWithCoinsThenEquipAnOwnedOne()
    {
        // With 5000 coins the first price shown is 500, so buying item 2 leaves 4500 and the next
        // price reads 1000.
        var items = OpenShop(5000);
        var shop = UIController.Ins.shop;
        Assert.Equal(4, items.Count);
        Assert.Equal("500", shop.costTxt.text);
        Assert.Equal("0/1", shop.adsCountTxt.text);

        items[2].skinBtn.onClick.Invoke();
        shop.buyByCoinBtn.onClick.Invoke();
        // The purchase is given 20 frames before the balance and unlock list are checked.
        Tick(20);

        Assert.Equal(4500, GameManager.Ins.PlayerCoin);
        Assert.Equal(new List<int> { 0, 2 }, GameManager.Ins.PlayerUnlockSkins);
        Assert.Equal(2, GameManager.Ins.PlayerEquipSkinIndex);
        Assert.False(items[2].lockGo.activeSelf);
        Assert.True(items[2].equipped.activeSelf);
        Assert.Equal("1000", shop.costTxt.text);

        // Choosing an already unlocked skin equips it at once, with no Tick, and moves the
        // equipped marker.
        items[0].skinBtn.onClick.Invoke();
        Assert.Equal(0, GameManager.Ins.PlayerEquipSkinIndex);
        Assert.True(items[0].equipped.activeSelf && !items[2].equipped.activeSelf);
        shop.closeBtn.onClick.Invoke();
        Assert.False(shop.gameObject.activeSelf);
    }

    [Fact]
    public void TheFirstStagePlayerWearsTheEquippedSkinAndFollowsTheShopUntilDestroyed()
    {
        var items = OpenShop(0);
        var player = Scenes.Get<List<StageScript>>(MapController.Ins, "_stages")[0].player;
        var skins = Scenes.Get<List<Material>>(player, "characterSkins");
        var renderer = Scenes.Get<SkinnedMeshRenderer>(player, "meshRenderer");
        Assert.True(player.gameObject.activeInHierarchy);
        Assert.Same(skins[0], renderer.sharedMaterial);

        // Replacing the unlock list makes skin 1 owned without buying, so clicking it equips it on
        // zero coins.
        GameManager.Ins.PlayerUnlockSkins = new List<int> { 0, 1 };
        items[1].skinBtn.onClick.Invoke();
        Assert.Same(skins[1], renderer.sharedMaterial);

        // Once the player object is destroyed, choosing item 0 is expected to leave the renderer
        // on skin 1.
        Object.Destroy(player.gameObject);
        items[0].skinBtn.onClick.Invoke();
        Assert.Same(skins[1], renderer.sharedMaterial);
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        // 499 is one coin under the first price of 500, so even a direct onClick must spend
        // nothing and leave the single starting unlock.
        OpenShop(499);
        var shop = UIController.Ins.shop;
        Assert.False(shop.buyRandomBtn.interactable);

        shop.buyRandomBtn.onClick.Invoke();
        Tick(20);

        Assert.Equal(499, GameManager.Ins.PlayerCoin);
        Assert.Single(GameManager.Ins.PlayerUnlockSkins);
    }

    [Fact]
    public void PriceStopsAtTheLastAndNoLockedSkinLeftDisablesBuying()
    {
        OpenShop(9000);
        var shop = UIController.Ins.shop;
        // With three of four skins owned the last costs 2000: 9000 minus 2000 leaves 7000, skin 3
        // is equipped, the price stays at 2000 and both buy buttons turn off.
        GameManager.Ins.PlayerUnlockSkins = new List<int> { 0, 1, 2 };
        Assert.Equal(2000, shop.skinData.GetCost());

        shop.buyRandomBtn.onClick.Invoke();
        Tick(20);

        Assert.Equal(7000, GameManager.Ins.PlayerCoin);
        Assert.Equal(3, GameManager.Ins.PlayerEquipSkinIndex);
        Assert.Equal(2000, shop.skinData.GetCost());
        Assert.False(shop.buyRandomBtn.interactable || shop.buyByCoinBtn.interactable);
    }

    [Fact]
    public void PlayIfNotInPlaceDoesNotRestartTheState()
    {
        var animator = new GameObject("ShopCharacter").AddComponent<Animator>();
        int hash = Animator.StringToHash("ChangeSkin");

        // The second call after 15 frames must not restart the state, so normalized time reads 0.5
        // rather than 0.
        animator.PlayIfNotInPlace(hash);
        Tick(15);
        animator.PlayIfNotInPlace(hash);

        Assert.Equal(hash, animator.GetCurrentAnimatorStateInfo(0).shortNameHash);
        Assert.Equal(0.5f, animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);
    }
}
