// Stand-in for Invector's TopDownCursor (no Invector asset here): the click-to-move marker.
using UnityEngine;

namespace Invector.CharacterController
{
    public class TopDownCursor : MonoBehaviour
    {
        public float nearDistance = 0.5f;

        public void Enable()
        {
            gameObject.SetActive(true);
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }

        // true when the position is within nearDistance of the cursor on the ground plane
        public bool Near(Vector3 position)
        {
            Vector3 d = transform.position - position;
            d.y = 0;
            return d.magnitude < nearDistance;
        }
    }
}
