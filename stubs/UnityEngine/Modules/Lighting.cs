// Stand-in for Unity's lights, RenderSettings and LightmapSettings (no Unity here, nothing is rendered): they keep
// the values the game writes.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.212f, 0.227f, 0.259f);
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f);
        /// <summary>A new Unity scene has the default skybox material.</summary>
        public static Material skybox { get; set; } = new Material { name = "Default-Skybox" };
    }

    public class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
        public Texture2D lightmapDir { get; set; }
        public Texture2D shadowMask { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get => maps; set => maps = value ?? new LightmapData[0]; }

        static LightmapData[] maps = new LightmapData[0];
    }
}
