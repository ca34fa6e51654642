/*
 * Starts the AppsFlyer SDK when this component wakes, using the key and iOS app id set on it. It
 * also sends named events whose parameter values are turned into strings.
 */
using System.Collections.Generic;
using UnityEngine;
using AppsFlyerSDK;

public class AppsFlyerInit : AppsFlyer
{
    public static AppsFlyerInit instance;
    public string appsFlyerKey;
    public string iosAppId;

    private void Awake()
    {
        instance = this;
        initSDK(appsFlyerKey, iosAppId, this);
        startSDK();
    }

#region EVENT:
    public static void LogEvent(string eventName, Dictionary<string, object> param = null)
    {
        var values = new Dictionary<string, string>();
        if (param != null)
        {
            // Each value is sent as its ToString text, and a null value is kept as null.
            foreach (var kv in param) values[kv.Key] = kv.Value?.ToString();
        }
        sendEvent(eventName, values);
    }
#endregion
}
