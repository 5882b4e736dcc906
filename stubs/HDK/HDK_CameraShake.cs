// Stand-in for the Horror Development Kit's HDK_CameraShake (no Unity here): no shake; only switched on and off.
using UnityEngine;

public class HDK_CameraShake : MonoBehaviour
{
}
