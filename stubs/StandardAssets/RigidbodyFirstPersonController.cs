// Stand-in for Unity Standard Assets' RigidbodyFirstPersonController (no Unity here): no movement of its own; only switched on and off.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class RigidbodyFirstPersonController : MonoBehaviour
    {
    }
}
