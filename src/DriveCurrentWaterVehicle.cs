using UnityEngine;

/// <summary>
/// Holds the water vehicle the player may drive now: OtherTriggerScrp hands over the jet-ski's
/// controller and manager while the player is in its zone, and clears them on leaving.
/// </summary>
public class DriveCurrentWaterVehicle : MonoBehaviour
{
    public JetskiController _JC;
    public JetSkiManager _JM;
}
