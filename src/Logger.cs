/*
 * A static wrapper that passes each message or exception unchanged to the matching
 * UnityEngine.Debug method.
 */
using System;
using UnityEngine;

public static class Logger
{
    public static void Log(object logMsg)
    {
        Debug.Log(logMsg);
    }
    public static void LogWarning(object logMsg) 
    {
        Debug.LogWarning(logMsg);
    }

    public static void LogError(object logMsg)
    {
        Debug.LogError(logMsg);
    }

    public static void LogException(Exception ex)
    {
        Debug.LogException(ex);
    }
}
