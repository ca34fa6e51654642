/*
 * Loads key values from a local JSON file into FirebaseVariable, then, once FirebaseUtils reports
 * initialization, sets them as Remote Config defaults and fetches and activates remote values. On
 * a successful fetch, three public fields are copied from RemoteConfigManager and EndLoad raises
 * OnLoaded. A player-data-loaded event can also end loading first. The loaded flag lets OnLoaded
 * fire once until Reset clears it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using _GAME.Scripts;
using Firebase;
using Firebase.Analytics;
using Firebase.Extensions;
using Firebase.RemoteConfig;
using TorvaRia.Monetization;
using Newtonsoft.Json;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Read-only remote key config via Firebase.
/// </summary>
public class FirebaseRemoteConfig : Singleton<FirebaseRemoteConfig>
{
    public delegate void LoadedHandler();
    public event LoadedHandler OnLoaded;

    /// <summary>
    /// Static, so the setup in Start runs once per app run even if another instance starts later.
    /// </summary>
    private static bool inited;
    protected bool loaded;
    
    [Space(20)] 
    public bool enableRemoteSync;
    public bool isShowAOA;
    public float timeBetweenInter;
    public string levelsSet;
    
    protected virtual void Start()
    {
        if (inited) return;
        
        // Local values must be in FirebaseVariable before Remote Config starts, because
        // LoadRemoteConfig passes them as defaults.
        LoadFromLocal();
        
        InitRemoteConfig();
        
        inited = true;
        // A player still on level 1 is a new player; whichever of this or a successful fetch comes
        // first ends loading.
        IdleEventManager.Ins.state.AddListener(state =>
        {
            if (state == IdleEventManager.State.AfterLoadPlayerData)
            {
                EndLoad(GameManager.Ins.PlayerCurLevel == 1);
            }
        });
    }
    
    private void InitRemoteConfig()
    {
        // Subscribed before Init, so the handler is in place when the initialization callback is
        // raised.
        FirebaseUtils.Ins.OnInitialized += LoadRemoteConfig;
        FirebaseUtils.Ins.Init();
    }

    private void LoadFromLocal()
    {
        // A missing file makes File.ReadAllText throw here. Otherwise each key in the JSON object
        // overwrites its FirebaseVariable entry.
        var content = File.ReadAllText(GetLocalConfigPath());
        var data = JsonConvert.DeserializeObject<Dictionary<string, object>>(content);
        foreach (var kv in data)
        {
            FirebaseVariable.Ins.SetObject(kv.Key, kv.Value);
        }
    }
    
    private void SaveToLocal()
    {
        // Writes the whole FirebaseVariable dictionary back in the JSON shape that LoadFromLocal
        // reads.
        File.WriteAllText(GetLocalConfigPath(), JsonConvert.SerializeObject(FirebaseVariable.Ins.GetVariableDic()));
    }
    
    private string GetLocalConfigPath()
    {
        return GameContext.Ins.localConfigPath;
    }

    public virtual void EndLoad(bool isNew = false)
    {
        // Later calls do nothing, so whichever of the fetch or the player-data event arrives first
        // raises OnLoaded.
        if (loaded) return;
        loaded = true;

        Logger.Log("RCOnLoaded");
        OnLoaded?.Invoke();
        
    }

    public bool IsLoaded()
    {
        return loaded;
    }

    public void Reset()
    {
        loaded = false;
    }

    void LoadRemoteConfig(bool firebaseReady)
    {
            // With an interval of 20000 ms, fetches within 20 seconds of the last one may be
            // served from cache.
            Firebase.RemoteConfig.FirebaseRemoteConfig.DefaultInstance.SetConfigSettingsAsync(new ConfigSettings
            {
                MinimumFetchIntervalInMilliseconds = 20000
            });
            // The fetch starts only after the defaults are set, so keys keep their local values
            // when the fetch fails.
            Firebase.RemoteConfig.FirebaseRemoteConfig.DefaultInstance.SetDefaultsAsync(FirebaseVariable.Ins.GetVariableDic())
                .ContinueWithOnMainThread(task =>
                {
                    Logger.Log("RC remote default loaded");
                    Firebase.RemoteConfig.FirebaseRemoteConfig.DefaultInstance.FetchAndActivateAsync().ContinueWithOnMainThread(FetchComplete);
                });
    }
    
    private void FetchComplete(Task fetchTask)
    {
        if (fetchTask.IsCanceled) {
            Logger.Log("Fetch canceled.");
        } else if (fetchTask.IsFaulted) {
            Logger.Log("Fetch encountered an error.");
        } else if (fetchTask.IsCompleted) {
            Logger.Log("Fetch completed successfully!");
        }
        // Only a LastFetchStatus of Success updates the fields. Any other status leaves ending the
        // load to the player-data listener.
        ConfigInfo info = Firebase.RemoteConfig.FirebaseRemoteConfig.DefaultInstance.Info;
        switch (info.LastFetchStatus) {
            case LastFetchStatus.Success:
                        UpdateKeysFromRemote();
                break;
        }
    }
    void UpdateKeysFromRemote()
    {
        // The fields are copied before EndLoad, so OnLoaded handlers see the new values.
        FirebaseVariable.k_loadFirstTime = true;
        timeBetweenInter = (float)RemoteConfigManager.TIME_BETWEEN_INTER;
        levelsSet = RemoteConfigManager.LEVELS_SET;

        this.isShowAOA = RemoteConfigManager.SHOW_ADS_AOA;
        EndLoad();

    }
    
    
    public List<FieldInfo> GetAllFields()
    {
        // GetType returns the runtime type, so public instance fields of subclasses are included.
        return new List<FieldInfo>(GetType().GetFields(BindingFlags.Public | BindingFlags.Instance));
    }
}
