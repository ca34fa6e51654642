using System.Collections.Generic;

namespace _GAME.Scripts
{
    /// <summary>
    /// Remote config keys and their values, first from the local file.
    /// </summary>
    public class FirebaseVariable
    {
        public static FirebaseVariable Ins { get; } = new FirebaseVariable();
        public static bool k_loadFirstTime;

        private readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public void SetObject(string key, object value)
        {
            variables[key] = value;
        }

        public Dictionary<string, object> GetVariableDic()
        {
            return variables;
        }
    }
}
