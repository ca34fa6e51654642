// Stand-in for the AppsFlyer attribution SDK (AppsFlyerSDK): its calls log and send nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AppsFlyerSDK
{
    public class AppsFlyer : MonoBehaviour
    {
        /// <summary>
        /// The gameObject argument is ignored here; the real SDK sends conversion callbacks to it.
        /// </summary>
        public static void initSDK(string devKey, string appID, MonoBehaviour gameObject = null) =>
            Debug.Log("[AppsFlyer] initSDK " + devKey + " " + appID);

        public static void startSDK() => Debug.Log("[AppsFlyer] startSDK");

        public static void sendEvent(string eventName, Dictionary<string, string> eventValues) =>
            Debug.Log("[AppsFlyer] " + eventName + " " + string.Join(", ", (eventValues ?? new Dictionary<string, string>()).Select(kv => kv.Key + "=" + kv.Value)));
    }
}
