/*
 * A lazy singleton over the GDEDataManager store. The first Sington call creates it and
 * initializes the store from gde_data, and its methods then read schema keys, the UserData record
 * and the raw data dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class Main
{
    static Main sington;

    public static Main Sington()
    {
        if (sington == null)
        {
            sington = new Main();
            GDEDataManager.Init("gde_data");
        }
        return sington;
    }

    public List<string> GetKeysBySchema(string schema)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schema, out keys);
        return keys;
    }

    public GDEUserData GetUserData()
    {
        GDEUserData data;
        GDEDataManager.DataDictionary.TryGetCustom("UserData", out data);
        return data;
    }

    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }
}
