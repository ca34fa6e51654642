/*
 * Converts lists to and from JSON by wrapping them in an object with a single Items field, because
 * JsonUtility only handles objects at the top level. Incoming JSON is expected to have the shape
 * {"Items":[...]}.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class JsonHelper
{
    public static List<T> FromJson<T>(string json)
    {
        return JsonUtility.FromJson<Wrapper<T>>(json).Items;
    }

    public static string ToJson<T>(List<T> array)
    {
        return ToJson(array, false);
    }

    public static string ToJson<T>(List<T> array, bool prettyPrint)
    {
        return JsonUtility.ToJson(new Wrapper<T> { Items = array }, prettyPrint);
    }

    [Serializable]
    private class Wrapper<T>
    {
        public List<T> Items;
    }
}
