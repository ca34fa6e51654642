/*
 * Exception type whose Fire passes "name: log" to FirebaseFunctionsManager's HandleException.
 */
using System;
using _GAME.Scripts;
using UnityEngine;

[Serializable]
public class CustomException : Exception
{
    [field: NonSerialized]
    public override string StackTrace { get; }

    /// <summary>
    /// Theo dõi lỗi
    /// </summary>
    public static void Fire(string name, string log)
    {
        FirebaseFunctionsManager.Ins.HandleException(name + ": " + log);
    }

}
