// Stand-in for Unity Standard Assets' Antialiasing image effect (no Unity here): no rendering; only switched on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Antialiasing : MonoBehaviour
    {
    }
}
