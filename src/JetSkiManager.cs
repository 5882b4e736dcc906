using UnityEngine;

/// <summary>
/// The jet-ski's manager, passed through OtherTriggerScrp to DriveCurrentWaterVehicle; no script
/// reads anything from it.
/// </summary>
public class JetSkiManager : MonoBehaviour
{
}
