using Firebase.Analytics;
using System.Collections.Generic;
using static AnalyticUtils;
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

    public static void LogEvent(string eventName, Dictionary<string, object> param = null)
    {
        // Concatenating the dictionary logs its type name, not its contents.
        PDebug.Log("LogEvent " + eventName + " | " + param);
    }
}
