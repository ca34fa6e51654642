using System.Collections.Generic;
using UnityEngine;
using AppsFlyerSDK;

public class AppsFlyerInit : AppsFlyer
{
    /// <summary>
    /// Static reference shared by all callers.
    /// </summary>
    public static AppsFlyerInit instance;
    public string appsFlyerKey;
    public string iosAppId;

    private void Awake()
    {
    }

#region EVENT:
    /// <summary>
    /// param defaults to null, so events can be logged without parameters.
    /// </summary>
    public static void LogEvent(string eventName, Dictionary<string, object> param = null)
    {
    }
#endregion
}
