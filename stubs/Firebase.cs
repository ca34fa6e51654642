// Stand-in for the Firebase SDK (Firebase, Firebase.Extensions, Firebase.Analytics,
// Firebase.RemoteConfig), written from the game's calls. Dependencies are always available;
// analytics events are logged; the remote config "server" is the JSON file that the
// FIREBASE_REMOTE_CONFIG environment variable names; without that file a fetch fails.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Extensions
{
    /// <summary>Continuations run on the main thread: at once when the task has ended, else in the frame after it ends.</summary>
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation) =>
            task.IsCompleted ? Run(() => continuation(task)) : task.ContinueWith(t => Engine.Post(() => continuation(t)));

        static Task Run(Action action)
        {
            action();
            return Task.CompletedTask;
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        readonly string text;
        public Parameter(string name, string value) { text = name + "=" + value; }
        public Parameter(string name, long value) : this(name, value.ToString(CultureInfo.InvariantCulture)) { }
        public Parameter(string name, double value) : this(name, value.ToString(CultureInfo.InvariantCulture)) { }
        public override string ToString() => text;
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters) =>
            Debug.Log("[FirebaseAnalytics] " + name + " " + string.Join(", ", parameters.Select(p => p.ToString())));
    }
}

namespace Firebase.RemoteConfig
{
    public class ConfigSettings
    {
        public ulong MinimumFetchIntervalInMilliseconds { get; set; }
    }

    public enum LastFetchStatus { Success, Failure, Pending }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
    }

    public struct ConfigValue
    {
        public string StringValue { get; internal set; }
        public double DoubleValue => double.TryParse(StringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
        public long LongValue => (long)DoubleValue;
        public bool BooleanValue => bool.TryParse(StringValue, out var b) ? b : DoubleValue != 0;
    }

    public class FirebaseRemoteConfig
    {
        public static FirebaseRemoteConfig DefaultInstance { get; internal set; } = new FirebaseRemoteConfig();
        readonly Dictionary<string, string> defaults = new Dictionary<string, string>();
        readonly Dictionary<string, string> activated = new Dictionary<string, string>();
        public ConfigInfo Info { get; } = new ConfigInfo();

        static string Text(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);

        /// <summary>
        /// The settings are ignored here, so MinimumFetchIntervalInMilliseconds never throttles
        /// fetches as it does in Firebase; every fetch rereads the file.
        /// </summary>
        public Task SetConfigSettingsAsync(ConfigSettings settings) => Task.CompletedTask;

        public Task SetDefaultsAsync(IDictionary<string, object> values)
        {
            foreach (var kv in values) defaults[kv.Key] = Text(kv.Value);
            return Task.CompletedTask;
        }

        public Task<bool> FetchAndActivateAsync()
        {
            var file = Environment.GetEnvironmentVariable("FIREBASE_REMOTE_CONFIG");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                Info.LastFetchStatus = LastFetchStatus.Failure;
                return Task.FromException<bool>(new IOException("remote config server unreachable"));
            }
            foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)))
                activated[kv.Key] = Text(kv.Value);
            Info.LastFetchStatus = LastFetchStatus.Success;
            // Always true here, whereas Firebase gives false when the fetched values were already
            // activated.
            return Task.FromResult(true);
        }

        public ConfigValue GetValue(string key) =>
            new ConfigValue { StringValue = activated.TryGetValue(key, out var v) || defaults.TryGetValue(key, out v) ? v : "" };
    }
}
