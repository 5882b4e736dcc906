// Stand-in for EasyTouch's QuickSwipe (no Unity here): a swipe area, only referenced from the inspector.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class QuickSwipe : MonoBehaviour
    {
    }
}
