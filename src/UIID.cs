/// <summary>
/// Identifiers for the game's UI panels and popups.
/// </summary>
public enum UIID
{
    SkinPopup,
    Setting,
    Revive,
    Resurrection,
    RewardPanel,
    Victory,
}
