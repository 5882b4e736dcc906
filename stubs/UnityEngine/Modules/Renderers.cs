// Stand-in for Unity's renderers (no Unity here, nothing is drawn): `enabled` is kept; isVisible is false unless the
// start says a camera sees the object.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>No camera renders anything here, so nothing is visible unless set.</summary>
        public bool isVisible { get; set; }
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
