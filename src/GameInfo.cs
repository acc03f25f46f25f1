/*
 * Named PlayerPrefs entries for coins, records, settings and the saved run. Each get reads
 * PlayerPrefs afresh and each set writes it at once, so nothing is cached and an entry never
 * written gives the default passed here (null for MSaveGame).
 */
using UnityEngine;

/// <summary>
/// Settings and records, each read and written straight through to PlayerPrefs under its own key.
/// </summary>
public static class GameInfo
{
    public static readonly PrefValue<int> MCoin = new PrefValue<int>("MCoin", 0);
    public static readonly PrefValue<int> MHighScore = new PrefValue<int>("MHighScore", 0);
    public static readonly PrefValue<int> MPlayedNumber = new PrefValue<int>("MPlayedNumber", 0);
    public static readonly PrefValue<int> MUsedSKillOne = new PrefValue<int>("MUsedSKillOne", 0);
    public static readonly PrefValue<int> MUsedSkillTwo = new PrefValue<int>("MUsedSkillTwo", 0);
    public static readonly PrefValue<bool> MSound = new PrefValue<bool>("MSound", true);
    public static readonly PrefValue<bool> MMusicOn = new PrefValue<bool>("MMusicOn", true);
    public static readonly PrefValue<bool> MContinueSaveGame = new PrefValue<bool>("MContinueSaveGame", false);
    public static readonly PrefValue<GameSave> MSaveGame = new PrefValue<GameSave>("MSaveGame", null);
}

/// <summary>
/// One PlayerPrefs entry: ints and bools are kept as ints, anything else as JsonUtility text.
/// </summary>
public class PrefValue<T>
{
    private readonly string key;
    private readonly T defaultValue;

    public PrefValue(string key, T defaultValue)
    {
        this.key = key;
        this.defaultValue = defaultValue;
    }

    public T Value
    {
        get
        {
            // A missing key gives the default without a type check, so a default can be read
            // before anything was ever stored.
            if (!PlayerPrefs.HasKey(key))
                return defaultValue;
            if (typeof(T) == typeof(int))
                return (T)(object)PlayerPrefs.GetInt(key);
            // Bools share the int storage: MSound set to false stores 0, and reading 0 back gives
            // false; any nonzero int reads as true.
            if (typeof(T) == typeof(bool))
                return (T)(object)(PlayerPrefs.GetInt(key) != 0);
            // Any T other than int or bool, such as GameSave, goes through JsonUtility text, so
            // only fields JsonUtility serializes survive a save and load.
            return JsonUtility.FromJson<T>(PlayerPrefs.GetString(key));
        }
        set
        {
            // The branch is chosen by the runtime type of the value, matching the getter, which
            // branches on T.
            if (value is int number)
                PlayerPrefs.SetInt(key, number);
            else if (value is bool flag)
                PlayerPrefs.SetInt(key, flag ? 1 : 0);
            else
                PlayerPrefs.SetString(key, JsonUtility.ToJson(value));
        }
    }
}
