/*
 * Stores booleans in PlayerPrefs as the integers 1 and 0.
 */
using UnityEngine;

public class PlayerPrefsX : MonoBehaviour
{
    public static void SetBool(string name, bool booleanValue)
    {
        PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
    }

    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name) == 1;
    }

    /// <summary>
    /// Only a stored 1 reads as true; a missing key returns defaultValue instead of false.
    /// </summary>
    public static bool GetBool(string name, bool defaultValue)
    {
        if (PlayerPrefs.HasKey(name))
        {
            return GetBool(name);
        }
        return defaultValue;
    }
}
