// Stand-in for Unity's asset-bundle Caching (no Unity here, no downloaded bundles): the cache is always empty.
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ClearCache() => true;
    }
}
