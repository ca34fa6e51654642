/*
 * Holds the event-name strings for analytics logging of interstitial and rewarded ads, at the
 * eligible, API-called and displayed stages.
 */
using UnityEngine;
using UnityEngine.UI;

public static class AppsFlyerEvent
{
    public static string af_inters_ad_eligible = "af_inters_ad_eligible";
    public static string af_inters_api_called = "af_inters_api_called";
    public static string af_inters_displayed = "af_inters_displayed";
    public static string af_rewarded_ad_eligible = "af_rewarded_ad_eligible";
    public static string af_rewarded_api_called = "af_rewarded_api_called";
    public static string af_rewarded_ad_displayed = "af_rewarded_ad_displayed";
}
