/*
 * Logs an ad event named "ads_" plus eventName, tagged with its placement.
 */
using System.Collections.Generic;

public static class ApiFirebase
{
    public static void AdsEvent(AdsPlacement placement, string eventName)
    {
        AnalyticUtils.LogEvent("ads_" + eventName, new Dictionary<string, object> { { "placement", placement.ToString() } });
    }
}
