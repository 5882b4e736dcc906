// Stand-in for the Unity UI Extensions namespace (no Unity here): GameManager only has the `using`; no type is used.
namespace UnityEngine.UI.Extensions
{
    internal static class UIExtensionsNamespace
    {
    }
}
