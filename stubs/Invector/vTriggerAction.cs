// Stand-in for Invector's vTriggerAction, vTriggerDragable and the dragged-box record (no Invector asset here).
using UnityEngine;

namespace Invector
{
    public class vTriggerAction : MonoBehaviour
    {
        public bool autoAction;
        public string message;
        public Transform target;

        public bool CanUse()
        {
            return isActiveAndEnabled;
        }
    }

    public class vTriggerDragable : MonoBehaviour
    {
        public string message;
        public float cameraSmoothRotation = 5f;
    }

    // the box the player is dragging
    public class vDraggableBox
    {
        public GameObject gameObject;
        public vTriggerDragable box;
    }
}
