// Stand-in for Unity's Post Processing Stack namespace (no Unity here): GameManager only has the `using`; no type is used.
namespace UnityEngine.Rendering.PostProcessing
{
    internal static class PostProcessingNamespace
    {
    }
}
