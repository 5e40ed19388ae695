// Replacement for the PlayerPrefsX helper script: arrays kept in PlayerPrefs as comma-separated values.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    // The stored array, else defaultSize copies of defaultValue.
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (!PlayerPrefs.HasKey(key)) return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
        string stored = PlayerPrefs.GetString(key);
        return stored == "" ? new int[0] : Array.ConvertAll(stored.Split(','), int.Parse);
    }

    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) =>
        Array.ConvertAll(GetIntArray(key, defaultValue ? 1 : 0, defaultSize), v => v != 0);

    public static void SetIntArray(string key, int[] values) => PlayerPrefs.SetString(key, string.Join(",", values));

    public static void SetBoolArray(string key, bool[] values) => SetIntArray(key, Array.ConvertAll(values, v => v ? 1 : 0));
}
