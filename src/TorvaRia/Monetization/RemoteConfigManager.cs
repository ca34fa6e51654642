using Firebase.RemoteConfig;

namespace TorvaRia.Monetization
{
    /// <summary>
    /// Values of the activated remote config, falling back to its defaults.
    /// </summary>
    public static class RemoteConfigManager
    {
        public static double TIME_BETWEEN_INTER => GetValue(nameof(TIME_BETWEEN_INTER)).DoubleValue;
        public static string LEVELS_SET => GetValue(nameof(LEVELS_SET)).StringValue;
        public static bool SHOW_ADS_AOA => GetValue(nameof(SHOW_ADS_AOA)).BooleanValue;

        private static ConfigValue GetValue(string key)
        {
            return Firebase.RemoteConfig.FirebaseRemoteConfig.DefaultInstance.GetValue(key);
        }
    }
}
