// Scene 1's day, night and weather: the clock and sky settings, the weather objects and their manager, lightning,
// the environment with its street lights and water.
using UnityEngine;

namespace Example
{
    public static partial class CityScene
    {
        /// <summary>
        /// Set in BuildWeather to the WeatherManager on the GameManager's object.
        /// </summary>
        public static WeatherManager Weather;

        static partial void BuildWeather()
        {
            // The InGameTimeManager Build added to the GameManager object, already given its sun,
            // moon and sky pivot there.
            var time = GM.GetComponent<InGameTimeManager>();
            time.DayCycleLength = 240; // a four-minute day
            // With 24 hours in a 240-second day, each in-game hour lasts 10 seconds.
            time.HoursPerDay = 24;
            time.DawnTimeOffSet = 6;
            GM.Sky_SunLight.intensity = 1.2f;
            GM.Sky_MoonLight.intensity = 0.4f;
            time.timerText = B.Txt("Clock", HUD);
            time.DawnSkybox = new Material { name = "DawnSky" };
            time.DaySkybox = new Material { name = "DaySky" };
            time.DuskSkybox = new Material { name = "DuskSky" };
            time.NightSkybox = new Material { name = "NightSky" };
            // Only the night skybox is tinted, and the lightning below is handed this same
            // material.
            time.NightSkybox.SetColor("_Tint", new Color(0.3f, 0.35f, 0.5f));
            time.fogColor_Dawn = new Color(0.9f, 0.6f, 0.3f);
            time.fogColor_Day = new Color(0.8f, 0.85f, 0.9f);
            time.fogColor_MidDay = new Color(0.9f, 0.9f, 0.95f);
            time.fogColor_Dusk = new Color(0.8f, 0.4f, 0.3f);
            time.fogColor_Night = new Color(0.1f, 0.1f, 0.25f);
            time.fogColor_MidNight = new Color(0.05f, 0.05f, 0.15f);
            time.useEmission = true;
            time.environmentAtlases = new[] { new Material { name = "CityAtlas" } };
            time.dayEmissionMapTint = Color.black;
            // The emission map tint goes from black by day to white by night.
            time.nightEmissionMapTint = Color.white;

            var sky = B.Obj("Weather", World);
            var types = new[]
            {
                WeatherType.WeatherTypes.RainLight, WeatherType.WeatherTypes.RainMedium, WeatherType.WeatherTypes.RainHeavy,
                WeatherType.WeatherTypes.WindLight, WeatherType.WeatherTypes.WindHeavy,
                WeatherType.WeatherTypes.SnowLight, WeatherType.WeatherTypes.SnowHeavy,
            };
            // Sized to the seven types; index i holds the object made for types[i], in the same
            // order.
            GM.WeatherObjects = new GameObject[types.Length];
            for (int i = 0; i < types.Length; i++)
            {
                var w = B.Obj(types[i].ToString(), sky);
                w.AddComponent<WeatherType>().W_Type = types[i];
                // The emission module writes through to its ParticleSystem, so turning it off here
                // keeps each weather object from emitting until it is enabled again.
                var em = w.AddComponent<ParticleSystem>().emission;
                em.enabled = false;
                // Each weather sound starts silent with its volume tween off.
                w.AddComponent<AudioSource>().volume = 0f;
                w.AddComponent<TweenVolume>().enabled = false;
                GM.WeatherObjects[i] = w;
            }

            var bolt = B.Obj("Lightning", sky);
            GM.Lightning = bolt.AddComponent<LightningEffect>();
            GM.Lightning.DLightning = bolt.AddComponent<Light>();
            GM.Lightning.DLightning.enabled = false;
            GM.Lightning.audioSource = bolt.AddComponent<AudioSource>();
            // Two thunder clips with lengths 3 and 4 set.
            GM.Lightning.ThunderSounds = new[] { new AudioClip { name = "Thunder1", length = 3f }, new AudioClip { name = "Thunder2", length = 4f } };
            GM.Lightning.SkyBoxMaterial = time.NightSkybox;

            Weather = GM.gameObject.AddComponent<WeatherManager>();
            Weather.GM = GM;
            Weather.IGTM = time;
            // Weather changes are set 20 to 30 apart.
            Weather.minWeatherChangeTime = 20;
            Weather.maxWeatherChangeTime = 30;

            var env = B.Obj("Environment");
            env.AddComponent<SingletonEnvironment>();
            // Makes StreetLight1 at x 15 and StreetLight2 at x 30, each with a trigger, a light
            // that starts off and a streetLight script.
            for (int i = 1; i <= 2; i++)
            {
                var lamp = B.Obj("StreetLight" + i, env);
                lamp.transform.position = new Vector3(15 * i, 4, 5);
                lamp.AddComponent<SphereCollider>().isTrigger = true;
                lamp.AddComponent<Light>().enabled = false;
                lamp.AddComponent<streetLight>();
            }
            var water = B.Obj("Water", env);
            water.AddComponent<Renderer>();
            var cull = water.AddComponent<WaterCullOptimize>();
            // WaterCullOptimize is given the water surface, made off, and the paper particles.
            cull._go_water = B.Obj("WaterSurface", water, false);
            cull._paperParticle = B.Obj("PaperParticles", water);
        }
    }
}
