using UnityEngine;

/// <summary>
/// On a camera: switches its greyscale look (pause, result panels, wasted) on and off.
/// </summary>
public class explicitchanger : MonoBehaviour
{
    public bool isGreyScale;

    // 0 turns greyscale on, 1 back to colour.
    public void GreyScaleColorOnOff(int val)
    {
        if (val == 0)
        {
            isGreyScale = true;
        }
        else if (val == 1)
        {
            isGreyScale = false;
        }
    }
}
