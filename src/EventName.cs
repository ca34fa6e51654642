/// <summary>
/// Names event identifiers, grouped by area: level flow, shop, gold rewards, revive, tutorial,
/// unlocks, interstitial and rewarded ad steps, retry and notification clicks.
/// </summary>
public enum EventName
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting one shifts the value
    /// of every later member.
    /// </summary>
    LOAD_GAME_TIME,
    TIME_ON_GAME,
    
    //LEVEL
    PLAY_LEVEL,
    FINISH_LEVEL,
    END_LEVEL,

    MAIN_CLICK_SHOP,
    SHOP_BUY_ADS,
    SHOP_BUY_GOLD,
    SHOP_PRESS_BUY_GOLD,

    AD_WIN_GOLD,
    WIN_GOLD_PRESS_CLOSE,

    SHOW_POPUP_REVIVE,
    REVIVE_PRESS_CONTINUE,
    REVIVE_PRESS_SKIP,

    SHOW_TUTORIAL,
    TUTORIAL_DONE,
    TUTORIAL_PAUSE,

    WIN_PRESS_UNLOCK,
    WIN_UNLOCK_PRESS_CLOSE,

    //inter ads
    AD_INTER_LOAD_OK,
    AD_INTER_LOAD_NG,
    AD_INTER_SHOW_OK,
    AD_INTER_SHOW_NG,
    AD_INTER_CALL,

    //reward ads
    AD_REWARD_LOAD_OK,
    AD_REWARD_LOAD_NG,
    AD_REWARD_SHOW_OK,
    AD_REWARD_SHOW_NG,
    AD_REWARD_CALL,

    OUT_OF_LEVEL,
    SHOW_RETRY,
    CLICK_RETRY,
    
    //NOTIFICATIONS
    Notifications_Click
}
