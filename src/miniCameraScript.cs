using UnityEngine;

/// <summary>
/// The minimap camera: it stays above MiniMapTarget (the player or the car driven) at its own
/// height, looking down, and turns with TD_Cam (the active view camera) so the map's up is the
/// view's forward.
/// </summary>
public class miniCameraScript : MonoBehaviour
{
    public Transform MiniMapTarget;
    public Transform TD_Cam;

    private void LateUpdate()
    {
        if (MiniMapTarget)
        {
            transform.position = new Vector3(MiniMapTarget.position.x, transform.position.y, MiniMapTarget.position.z);
        }
        if (TD_Cam)
        {
            transform.rotation = Quaternion.Euler(90f, TD_Cam.eulerAngles.y, 0f);
        }
    }
}
