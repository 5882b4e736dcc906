/*
 * Credits purchase rewards to the saved "Cash" balance. Each method reads the float from
 * PlayerPrefs, treating a missing key as 0, adds its fixed amount and saves the result. It logs
 * the balance before and after the change, then asks the MainMenuController in _mmc to refresh the
 * displayed amount, so _mmc must be assigned.
 */
using UnityEngine;

public class InappSucessEventsFS : MonoBehaviour
{
    public MainMenuController _mmc;
    public void RewardCompleteOf10000()
    {
        Debug.Log(PlayerPrefs.GetFloat("Cash"));
        // For example, a saved balance of 2500 becomes 12500; the method does not guard against
        // being called twice for one purchase.
        PlayerPrefs.SetFloat("Cash", (PlayerPrefs.GetFloat("Cash", 0) + 10000));
        Debug.Log(PlayerPrefs.GetFloat("Cash"));
        _mmc.ShowCurrentAmount();
    }
    public void RewardCompleteOf20000()
    {
        Debug.Log(PlayerPrefs.GetFloat("Cash"));
        PlayerPrefs.SetFloat("Cash", (PlayerPrefs.GetFloat("Cash", 0) + 20000));
        Debug.Log(PlayerPrefs.GetFloat("Cash"));
        _mmc.ShowCurrentAmount();
    }
    public void RewardCompleteOf30000()
    {
        Debug.Log(PlayerPrefs.GetFloat("Cash"));
        PlayerPrefs.SetFloat("Cash", (PlayerPrefs.GetFloat("Cash", 0) + 30000));
        Debug.Log(PlayerPrefs.GetFloat("Cash"));
        _mmc.ShowCurrentAmount();
    }
    public void RewardCompleteOf50000()
    {
        Debug.Log(PlayerPrefs.GetFloat("Cash"));
        PlayerPrefs.SetFloat("Cash", (PlayerPrefs.GetFloat("Cash", 0) + 50000));
        Debug.Log(PlayerPrefs.GetFloat("Cash"));
        _mmc.ShowCurrentAmount();
    }
    public void RewardCompleteOf100000()
    {
        Debug.Log(PlayerPrefs.GetFloat("Cash"));
        PlayerPrefs.SetFloat("Cash", (PlayerPrefs.GetFloat("Cash", 0) + 100000));
        Debug.Log(PlayerPrefs.GetFloat("Cash"));
        _mmc.ShowCurrentAmount();
    }
    public void RewardCompleteOf150000()
    {
        Debug.Log(PlayerPrefs.GetFloat("Cash"));
        PlayerPrefs.SetFloat("Cash", (PlayerPrefs.GetFloat("Cash", 0) + 150000));
        Debug.Log(PlayerPrefs.GetFloat("Cash"));
        _mmc.ShowCurrentAmount();
    }

}
