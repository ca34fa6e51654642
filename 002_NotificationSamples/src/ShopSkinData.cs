using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ShopSkinData", menuName = "Game/ShopSkinData")]
public class ShopSkinData : ScriptableObject
{
    public List<Sprite> infos;
    public int[] skinCosts;

    /// <summary>
    /// Always reports not enough coin.
    /// </summary>
    public bool IsEnoughCoin()
    {
        return false;
    }

    /// <summary>
    /// Always returns zero.
    /// </summary>
    public int GetCostBuyByAds()
    {
        return 0;
    }
}
