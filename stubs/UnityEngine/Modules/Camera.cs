// Stand-in for Unity's Camera (no Unity here, nothing is rendered): keeps its settings; Camera.main finds the
// MainCamera-tagged camera; ScreenPointToRay projects through the perspective frustum.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The enabled camera tagged MainCamera on an active object, else null, as in Unity.</summary>
        public static Camera main
        {
            get
            {
                var cams = FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
                return cams.FirstOrDefault(c => c.CompareTag("MainCamera"));
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
            float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (2f * position.x / Screen.width - 1f) * tanHalf * aspect;
            float y = (2f * position.y / Screen.height - 1f) * tanHalf;
            Vector3 dir = transform.rotation * new Vector3(x, y, 1f);
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }
    }
}
