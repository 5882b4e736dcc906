// Stand-in for Unity's renderers (no Unity here, nothing is drawn): `enabled` is kept; isVisible is false unless the
// start says a camera sees the object; a plain distance rule from the active camera stands in for sight.
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>No camera renders anything here, so nothing is visible unless set; a change sends
        /// OnBecameVisible / OnBecameInvisible to the object's scripts, as Unity does.</summary>
        public bool isVisible
        {
            get => visible;
            set { if (visible == value) return; visible = value; gameObject.SendMessage(value ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver); }
        }
        bool visible;

        /// <summary>The plain sight rule: an enabled renderer on an active object is seen while it is within this
        /// distance of the active camera (Camera.main); it reaches past the 80 units at which a node spawns, as a camera
        /// looking ahead sees the node it walks toward.</summary>
        public static float VisibleDistance = 100f;
        bool seen;
        /// <summary>Run once a frame by the host: only a change of the rule's verdict sets isVisible, so a value set
        /// by hand stays until the verdict changes; an inactive object gets no message.</summary>
        internal static void UpdateVisibility()
        {
            var cam = Camera.main;
            foreach (var r in Host.FindObjects(typeof(Renderer), true).Cast<Renderer>().ToArray())
            {
                bool now = cam != null && r.enabled && r.gameObject.activeInHierarchy
                    && (r.transform.position - cam.transform.position).sqrMagnitude <= VisibleDistance * VisibleDistance;
                if (now == r.seen) continue;
                r.seen = now;
                if (r.gameObject.activeInHierarchy) r.isVisible = now; else r.visible = now;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
    }
}
