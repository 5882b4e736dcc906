// Stand-in for Unity Standard Assets' ThirdPersonCharacter (no Unity here): no animation or movement of its own; only switched on and off.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
    }
}
