/*
 * Keeps the player's saved progress and settings in PlayerPrefs behind properties, so each
 * assignment writes the new value straight to storage. Coin and equipped-skin assignments also
 * raise a change event with the new value. Awake runs the base setup first, then loads every saved
 * value back through the same setters. Those setters write each value to PlayerPrefs again and
 * raise the two events for any listeners already attached.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameManager : Singleton<GameManager>
{
    private const string PLAYER_COIN = "c";
    private const string PLAYER_UNLOCKS_SKIN = "ul";
    private const string PLAYER_EQUIPPED_SKIN = "eq";
    private const string PLAYER_LEVEL = "lv";
    private const string PLAYER_REWARD_PROGRESS = "prp";

    private const string SOUND = "sound";
    private const string MUSIC = "music";
    private const string VIBRATION = "vib";
    private const string WATCH_ADS = "was";
    private const string RATED = "rated";

    /// <summary>
    /// Listeners get the new coin total after every PlayerCoin assignment, including the load in
    /// Awake.
    /// </summary>
    public Action<int> OnPlayerCoinChange;
    private int playerCoin;

    public Action<int> OnChangePlayerSkin;
    private int playerEquipSkinIndex;

    private List<int> playerUnlockSkins;

    private int playerCurLevel;

    private float playerRewardProgress;

    public int PlayerCoin
    {
        get => playerCoin;
        set
        {
            playerCoin = value;
            PlayerPrefs.SetInt(PLAYER_COIN, playerCoin);
            OnPlayerCoinChange?.Invoke(playerCoin);
        }
    }

    public int PlayerEquipSkinIndex
    {
        get => playerEquipSkinIndex;
        set
        {
            playerEquipSkinIndex = value;
            PlayerPrefs.SetInt(PLAYER_EQUIPPED_SKIN, playerEquipSkinIndex);
            OnChangePlayerSkin?.Invoke(playerEquipSkinIndex);
        }
    }

    public List<int> PlayerUnlockSkins
    {
        get => playerUnlockSkins;
        set
        {
            playerUnlockSkins = value;
            SaveUnlocks();
        }
    }

    public int PlayerCurLevel
    {
        get => playerCurLevel;
        set
        {
            playerCurLevel = value;
            PlayerPrefs.SetInt(PLAYER_LEVEL, playerCurLevel);
        }
    }

    public float PlayerRewardProgress
    {
        get => playerRewardProgress;
        set
        {
            playerRewardProgress = value;
            PlayerPrefs.SetFloat(PLAYER_REWARD_PROGRESS, playerRewardProgress);
        }
    }

    public bool IsSoundOn
    {
        // Stored 0 means on and 1 means off, so a key never written reads as 0 through GetInt's
        // default and sound starts on; music and vibration below use the same inverted encoding.
        get => PlayerPrefs.GetInt(SOUND) == 0;
        set
        {
            PlayerPrefs.SetInt(SOUND, value ? 0 : 1);
        }
    }

    public bool IsMusicOn
    {
        get => PlayerPrefs.GetInt(MUSIC) == 0;
        set
        {
            PlayerPrefs.SetInt(MUSIC, value ? 0 : 1);
        }
    }

    public bool IsVibrationOn
    {
        get => PlayerPrefs.GetInt(VIBRATION) == 0;
        set
        {
            PlayerPrefs.SetInt(VIBRATION, value ? 0 : 1);
        }
    }

    public int WatchAdsCount
    {
        get => PlayerPrefs.GetInt(WATCH_ADS);
        set
        {
            PlayerPrefs.SetInt(WATCH_ADS, value);
        }
    }
    
    /// <summary>
    /// Held only in memory, so it starts at 3 on every run and nothing assigned to it is saved.
    /// </summary>
    public int FreeTicketCount { get; set; } = 3;

    public bool PlayerRated
    {
        // Unlike the audio flags, 1 means true here, so an unset key reads as not rated.
        get => PlayerPrefs.GetInt(RATED) == 1;
        set
        {
            PlayerPrefs.SetInt(RATED, value ? 1 : 0);
        }
    }

    public bool UserRatedInSession = false;
        
    protected override void Awake()
    {
        base.Awake();
        
        // Each default applies when the key is absent: 0 coins, skin 0, level 1 and no reward
        // progress.
        PlayerCoin = PlayerPrefs.GetInt(PLAYER_COIN, 0);
        PlayerUnlockSkins = GetPlayerUnlocks();
        PlayerEquipSkinIndex = PlayerPrefs.GetInt(PLAYER_EQUIPPED_SKIN, 0);
        PlayerCurLevel = PlayerPrefs.GetInt(PLAYER_LEVEL, 1);
        PlayerRewardProgress = PlayerPrefs.GetFloat(PLAYER_REWARD_PROGRESS, 0);
        WatchAdsCount = PlayerPrefs.GetInt(WATCH_ADS, 0);
    }

    public bool isTest = false;

    public void SetUpTest()
    {
        // Does nothing unless isTest is true; otherwise it sets the ad count to 1 and stores 1
        // under ten popup keys, suffixes 1.0 to 1.9.
        if (!isTest) return;
        WatchAdsCount = 1;
        PlayerPrefs.SetInt("rewarded_ad_hide_show_popup_1.0", 1);
        PlayerPrefs.SetInt("rewarded_ad_hide_show_popup_1.1", 1);
        PlayerPrefs.SetInt("rewarded_ad_hide_show_popup_1.2", 1);
        PlayerPrefs.SetInt("rewarded_ad_hide_show_popup_1.3", 1);
        PlayerPrefs.SetInt("rewarded_ad_hide_show_popup_1.4", 1);
        PlayerPrefs.SetInt("rewarded_ad_hide_show_popup_1.5", 1);
        PlayerPrefs.SetInt("rewarded_ad_hide_show_popup_1.6", 1);
        PlayerPrefs.SetInt("rewarded_ad_hide_show_popup_1.7", 1);
        PlayerPrefs.SetInt("rewarded_ad_hide_show_popup_1.8", 1);
        PlayerPrefs.SetInt("rewarded_ad_hide_show_popup_1.9", 1);
    }
    
}
