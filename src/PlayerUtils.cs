/*
 * Thin wrappers over PlayerPrefs in which every save is flushed to disk at once, so callers need
 * no separate save call; reads return the given default when the key is absent.
 */
using UnityEngine;

/// <summary>
/// 本地存档读写（PlayerPrefs）
/// </summary>
public static class PlayerUtils
{
    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }
}
