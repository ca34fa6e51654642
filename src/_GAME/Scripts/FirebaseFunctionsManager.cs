using System.Collections.Generic;

namespace _GAME.Scripts
{
    public class FirebaseFunctionsManager : Singleton<FirebaseFunctionsManager>
    {
        /// <summary>
        /// Logs the error and reports it as an analytics event.
        /// </summary>
        public void HandleException(string log)
        {
            Logger.LogError(log);
            AnalyticUtils.LogEvent("exception", new Dictionary<string, object> { { "log", log } });
        }
    }
}
