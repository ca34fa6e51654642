using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ShopSkinData", menuName = "Game/ShopSkinData")]
public class ShopSkinData : ScriptableObject
{
    public List<Sprite> infos;
    public int[] skinCosts;

    /// <summary>
    /// The next skin's price: skinCosts at the count of skins bought (skin 0 is free), the last
    /// price once past the end.
    /// </summary>
    public int GetCost()
    {
        int bought = GameManager.Ins.PlayerUnlockSkins.Count - 1;
        return skinCosts[Mathf.Clamp(bought, 0, skinCosts.Length - 1)];
    }

    /// <summary>
    /// Whether the player's coins pay for the next skin.
    /// </summary>
    public bool IsEnoughCoin()
    {
        return GameManager.Ins.PlayerCoin >= GetCost();
    }

    /// <summary>
    /// Ads to watch for the next skin: one more for each skin owned.
    /// </summary>
    public int GetCostBuyByAds()
    {
        return GameManager.Ins.PlayerUnlockSkins.Count;
    }
}
