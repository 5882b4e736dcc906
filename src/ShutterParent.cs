using UnityEngine;

/// <summary>
/// The scene-change shutter. Its halves are EasyTween children; each call toggles them, so a
/// closed (covering) shutter opens and an open one closes.
/// </summary>
public class ShutterParent : MonoBehaviour
{
    public void OpenCloseShutter()
    {
        foreach (EasyTween part in GetComponentsInChildren<EasyTween>(true))
        {
            part.OpenCloseObjectAnimation();
        }
    }
}
