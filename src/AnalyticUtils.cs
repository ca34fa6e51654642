/*
 * Logs analytics events. Each event is written to the log, converted into Firebase parameters and
 * added to queueData. The whole queue is sent in order once FirebaseUtils reports ready. Events
 * logged before that wait until a later LogEvent or a direct SendQueue call.
 */
using Firebase.Analytics;
using System.Collections.Generic;
using System.Linq;
public class AnalyticUtils : Singleton<AnalyticUtils>
{
    /// <summary>
    /// Queued entries pair an event name with Firebase parameters.
    /// </summary>
    private static List<KeyValuePair<string, Parameter[]>> queueData = new List<KeyValuePair<string, Parameter[]>>();
    public static void LogEvent(EventName type, Dictionary<string, object> data = null)
    {
        LogEvent(type.ToString(), data);
    }

    /// <summary>
    /// Events wait in queueData until Firebase is ready, then go out in order.
    /// </summary>
    public static void LogEvent(string eventName, Dictionary<string, object> param = null)
    {
        param = param ?? new Dictionary<string, object>();
        Logger.Log("LogEvent " + eventName + " | " + string.Join(", ", param.Select(kv => kv.Key + "=" + kv.Value)));
        queueData.Add(new KeyValuePair<string, Parameter[]>(eventName, param.Select(ToParameter).ToArray()));
        if (FirebaseUtils.IsReady()) SendQueue();
    }

    public static void SendQueue()
    {
        foreach (var data in queueData)
        {
            FirebaseAnalytics.LogEvent(data.Key, data.Value);
        }
        // Cleared only after every queued event has gone out, so nothing is sent twice.
        queueData.Clear();
    }

    private static Parameter ToParameter(KeyValuePair<string, object> kv)
    {
        switch (kv.Value)
        {
            // int, long, float and double stay numeric. Any other value goes as text, and a null
            // value becomes a null string.
            case int i: return new Parameter(kv.Key, i);
            case long l: return new Parameter(kv.Key, l);
            case float f: return new Parameter(kv.Key, f);
            case double d: return new Parameter(kv.Key, d);
            default: return new Parameter(kv.Key, kv.Value?.ToString());
        }
    }
}
