/*
 * Shows one model per clothing slot on a character, chosen by indices saved in PlayerPrefs.
 * OnEnable re-reads the four keys each time the object turns on, so a choice saved while it was
 * disabled appears when it is shown again. Each slot hides all its objects, then activates the
 * saved index.
 */
using UnityEngine;

public class ClothsForCarsToni : MonoBehaviour
{
    [Header ("HEAD")]
    public GameObject[] AvailableHeads;
    [Space]
    [Header("SHIRTS")]
    public GameObject[] AvailableShirts;
    [Space]
    [Header("TROUSER")]
    public GameObject[] AvailableTrousers;
    [Space]
    [Header("SHOES")]
    public GameObject[] AvailableShoes;
    
    void OnEnable()
    {
        GetCurrentDressCode();
        Debug.Log("toni for car dressing change");
    }

    public void GetCurrentDressCode()
    {
        // With no saved key the index is 0, so the first element is shown, and each array must be
        // non-empty.
        int _i_CurrentHeadID = PlayerPrefs.GetInt("CDC_Head",0);
        // Hiding everything first turns off the previously shown item.
        for (int i = 0; i < AvailableHeads.Length; i++)
        {
            AvailableHeads[i].SetActive(false);
        }
        // A saved index at or past the array length throws here, leaving the later slots
        // unchanged.
        AvailableHeads[_i_CurrentHeadID].SetActive(true);

        int _i_CurrentShirtID = PlayerPrefs.GetInt("CDC_Shirt", 0);
        for (int i = 0; i < AvailableShirts.Length; i++)
        {
            AvailableShirts[i].SetActive(false);
        }
        AvailableShirts[_i_CurrentShirtID].SetActive(true);

        int _i_CurrentTrouserID = PlayerPrefs.GetInt("CDC_Trouser", 0);
        for (int i = 0; i < AvailableTrousers.Length; i++)
        {
            AvailableTrousers[i].SetActive(false);
        }
        AvailableTrousers[_i_CurrentTrouserID].SetActive(true);

        int _i_CurrentShoesID = PlayerPrefs.GetInt("CDC_Shoes", 0);
        for (int i = 0; i < AvailableShoes.Length; i++)
        {
            AvailableShoes[i].SetActive(false);
        }
        AvailableShoes[_i_CurrentShoesID].SetActive(true);
    }

}
