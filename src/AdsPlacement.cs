/// <summary>
/// Ad placement names sent with ad analytics events; shops_coins is the only value.
/// </summary>
public enum AdsPlacement
{
    shops_coins,
}
