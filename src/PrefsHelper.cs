using UnityEngine;

/// <summary>
/// Stored values over PlayerPrefs. Every write is saved at once, so it outlives the run.
/// </summary>
public static class PrefsHelper
{
    const string PREFS_APP_STARTS = "prefs_app_starts";
    const string PREFS_MONEY = "prefs_money";

    /// <summary>
    /// Counts this start and returns the new count.
    /// </summary>
    public static int RegisterAppStart()
    {
        int starts = GetInt(PREFS_APP_STARTS, 0) + 1;
        SetInt(PREFS_APP_STARTS, starts);
        return starts;
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        return GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        SetInt(key, value ? 1 : 0);
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static int GetMoney()
    {
        return GetInt(PREFS_MONEY, 0);
    }

    public static void AddMoney(int amount)
    {
        SetInt(PREFS_MONEY, GetMoney() + amount);
    }
}
