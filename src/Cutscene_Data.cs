using UnityEngine;

/// <summary>
/// Unity serializes these public fields, so each scene object sets its values in the inspector.
/// </summary>
public class Cutscene_Data : MonoBehaviour
{
    public string textCam;
    public string textBlack;
    public float duration;
    // Start is called before the first frame update
    private void Start()
    {
        
    }
}
