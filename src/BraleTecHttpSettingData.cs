/*
 * Caches the integer values of a server settings JSON object by key. GetSetting_Num hands them to
 * other modules, with -1 meaning absent.
 */
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BraleTecHttpSettingData : MonoBehaviour
{
    private static Dictionary<string, int> httpGetSettingData = new Dictionary<string, int>();

    public static void Build_HttpData(JsonObject data)
    {
        foreach (string key in data.Keys)
        {
            // Only integer-typed values are kept, so strings, floats and nested objects are
            // skipped. A repeated key, including one from a later call, overwrites the earlier
            // value.
            if (data[key].GetType() == typeof(Int64)|| data[key].GetType() == typeof(int) || data[key].GetType() == typeof(Int16) || data[key].GetType() == typeof(Int32))
            {
                int value = data.GetInt(key);
                httpGetSettingData[key] = value;
            }
        }

        Debug.Log("@@@_Build_HttpData__");
    }

    public static int GetSetting_Num(string key)
    {
        if (httpGetSettingData.ContainsKey(key))
        {
            return httpGetSettingData[key];
        }
        else
        {
            return -1;
        }
    }
}
