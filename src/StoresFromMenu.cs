/*
 * In Start, reads the static Takemeto string, which keeps its value across scene loads. For
 * "gunshop" or "clothshop" it moves _toni to that shop's transform and sets the camera's mouseX
 * and mouseY to fixed angles. Any other value, including the empty default, changes nothing.
 */
using UnityEngine;

public class StoresFromMenu : MonoBehaviour {

    public GameObject _toni;
    public v3rdPersonCamera _cameraJani;

    public static string Takemeto = string.Empty;
    public static string IamCommingFrom = string.Empty;


    [Header("Shops Positions")]
    public Transform _tr_GunShop;
    public Transform _tr_ClothShop;

    public void TakemetoGunShop()
    {
        _toni.transform.position = _tr_GunShop.position;
        _cameraJani.mouseX = -70;
        _cameraJani.mouseY = 18;
    }

    public void TakemetoClothShop()
    {
        _toni.transform.position = _tr_ClothShop.position;
        _cameraJani.mouseX = 75;
        _cameraJani.mouseY = 25;
    }

    public void ExitShop()
    {
    }

    // Use this for initialization
    void Start()
    {
        if (Takemeto == "gunshop")
        {
            TakemetoGunShop();
        }
        else if (Takemeto == "clothshop")
        {
            TakemetoClothShop();
        }
    }
   
}
