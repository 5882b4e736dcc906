/*
 * Tests the day-night clock and the weather system in the city. Clock is the InGameTimeManager on
 * CityScene.GM. Tests move it by writing CurrentCycleTime, then a short wait lets the phase,
 * skybox, fog, lights and lightmaps follow. Effect finds a weather type's scene object by its enum
 * name, and On reads whether that object's particle emission is enabled. Weather is either forced
 * with SetWeatherEffect after RandomizeWeather(false), or left random under a fixed seed to check
 * that it changes over time.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WeatherTests : Play
    {
        static InGameTimeManager Clock => CityScene.GM.GetComponent<InGameTimeManager>();
        static WeatherType Effect(WeatherType.WeatherTypes t) => GameObject.Find(t.ToString()).GetComponent<WeatherType>();
        static bool On(WeatherType.WeatherTypes t) => Effect(t).GetComponent<ParticleSystem>().emission.enabled;

        [Fact]
        public void TheClockRunsFromTheSavedTimeThroughEachPhaseAndIsSavedOnLevelComplete()
        {
            // The clock resumes from the saved 25 seconds of cycle time once LoadGame runs.
            Start(() => { PlayerPrefs.SetInt("Level1CompletedOnce", 1); PlayerPrefs.SetFloat("CurrentTime", 25); });
            Do("wait 1", "click LoadGame", "wait 8");
            Assert.Contains("Clock: 09:", Screen());      // cycle ~33 of 240 s: 6:00 + 3.3 h
            Assert.Equal(InGameTimeManager.DayPhase.Day, Clock.CurrentPhase);
            // Daytime uses sun intensity 1.2 and the DaySky skybox.
            Assert.Equal(1.2f, CityScene.GM.Sky_SunLight.intensity);
            Assert.Equal("DaySky", RenderSettings.skybox.name);
            // Fresh one-entry lightmap arrays let Assert.Same tell which of the two sets is in
            // use.
            Clock.dayLightmap = new[] { new LightmapData() };
            Clock.nightLightmap = new[] { new LightmapData() };
            // Each entry holds a cycle time, the phase it must produce and the skybox expected
            // then; Night and MidNight share NightSky.
            var phases = new[] { (65f, InGameTimeManager.DayPhase.MidDay, "DaySky"), (125f, InGameTimeManager.DayPhase.Dusk, "DuskSky"),
                (155f, InGameTimeManager.DayPhase.Night, "NightSky"), (185f, InGameTimeManager.DayPhase.MidNight, "NightSky") };
            foreach (var (at, phase, sky) in phases)
            {
                // The fog colour is captured before each jump, so every phase change must alter
                // it.
                var fog = RenderSettings.fogColor;
                Clock.CurrentCycleTime = at;
                Do("wait 0.1", "wait 2");
                Assert.Equal(phase, Clock.CurrentPhase);
                Assert.Equal(sky, RenderSettings.skybox.name);
                Assert.NotEqual(fog, RenderSettings.fogColor);
            }
            // At MidNight the main directional light is off, the moon light is at 0.4 and the
            // night lightmaps are in use.
            Assert.False(CityScene.GM.MainDirectionalLight.enabled);
            Assert.Equal(0.4f, CityScene.GM.Sky_MoonLight.intensity);
            Assert.Same(Clock.nightLightmap, LightmapSettings.lightmaps);
            // 239.9 is just short of the 240-second cycle, so a 1-second wait wraps into Dawn at
            // 06:00 and the day lightmaps come back.
            Clock.CurrentCycleTime = 239.9f;
            Do("wait 1");
            Assert.Equal(InGameTimeManager.DayPhase.Dawn, Clock.CurrentPhase);
            Assert.Same(Clock.dayLightmap, LightmapSettings.lightmaps);
            Assert.True(CityScene.GM.MainDirectionalLight.enabled);
            Assert.Contains("Clock: 06:", Screen());

            // Completing the level saves the cycle time shortly after the wrap, so it falls
            // between 0.5 and 3; a new start must resume within 0.2 seconds of it.
            CityScene.GM.LevelComplete_Direct(0);
            Do("wait 1");
            float saved = PlayerPrefs.GetFloat("CurrentTime");
            Assert.InRange(saved, 0.5f, 3f);
            StartCity();
            Assert.InRange(Clock.CurrentCycleTime, saved, saved + 0.2f);
        }

        [Fact]
        public void EachWeatherTypeSwapsItsEffectAndSunnyAndOverCastStopThem()
        {
            StartCity(() => PlayerPrefs.SetInt("Level1CompletedOnce", 1));
            var w = CityScene.Weather;
            // Random changes are switched off, so only the explicit SetWeatherEffect calls decide
            // the weather.
            w.RandomizeWeather(false);
            w.SetWeatherEffect(WeatherType.WeatherTypes.Sunny);
            Do("wait 6");

            w.SetWeatherEffect(WeatherType.WeatherTypes.RainHeavy);
            Do("wait 6");
            Assert.True(On(WeatherType.WeatherTypes.RainHeavy));
            // After 6 seconds the active effect's sound is near full volume and a replaced
            // effect's sound is near silent.
            Assert.True(Effect(WeatherType.WeatherTypes.RainHeavy).GetComponent<AudioSource>().volume > 0.99f);
            // Heavy rain turns lightning on with its sound playing; SnowLight turns it off again.
            Assert.True(CityScene.GM.Lightning.Lightning);
            Assert.True(CityScene.GM.Lightning.audioSource.isPlaying);

            // the same type again: it ends as it was
            w.SetWeatherEffect(WeatherType.WeatherTypes.RainHeavy);
            Do("wait 6");
            Assert.True(On(WeatherType.WeatherTypes.RainHeavy));
            Assert.Equal(WeatherType.WeatherTypes.RainHeavy, w.CurrentWeatherType);

            w.SetWeatherEffect(WeatherType.WeatherTypes.SnowLight);
            Do("wait 6");
            Assert.False(On(WeatherType.WeatherTypes.RainHeavy));
            Assert.True(Effect(WeatherType.WeatherTypes.RainHeavy).GetComponent<AudioSource>().volume < 0.01f);
            Assert.True(On(WeatherType.WeatherTypes.SnowLight));
            Assert.False(CityScene.GM.Lightning.Lightning);

            // OverCast stops the snow, and ThunderStorm turns lightning on with no wait.
            w.SetWeatherEffect(WeatherType.WeatherTypes.OverCast);
            Do("wait 2");
            Assert.False(On(WeatherType.WeatherTypes.SnowLight));
            Assert.Equal(WeatherType.WeatherTypes.OverCast, w.CurrentWeatherType);
            w.SetWeatherEffect(WeatherType.WeatherTypes.ThunderStorm);
            Assert.Equal(WeatherType.WeatherTypes.ThunderStorm, w.CurrentWeatherType);
            Assert.True(CityScene.GM.Lightning.Lightning);
            w.SetWeatherEffect(WeatherType.WeatherTypes.WindHeavy);
            Do("wait 6");
            // Sunny stops the wind effect, as OverCast stopped the snow.
            w.SetWeatherEffect(WeatherType.WeatherTypes.Sunny);
            Do("wait 2");
            Assert.False(On(WeatherType.WeatherTypes.WindHeavy));
            Assert.Equal(WeatherType.WeatherTypes.Sunny, w.CurrentWeatherType);
        }

        [Fact]
        public void TheWeatherChangesAfterItsIntervalAndLightningFlashes()
        {
            StartCity(() => PlayerPrefs.SetInt("Level1CompletedOnce", 1));
            var w = CityScene.Weather;
            // A fixed seed makes the random weather picks repeatable.
            Random.InitState(3);
            int changes = 0; var last = w.NextWeatherType;
            // Eight waits of 31 seconds cover 248 seconds; NextWeatherType must differ from the
            // previous sample at least once.
            for (int i = 0; i < 8; i++) { Do("wait 31"); if (w.NextWeatherType != last) changes++; last = w.NextWeatherType; }
            Assert.True(changes > 0);

            bool flashed = false;
            CityScene.GM.Lightning.StartLightningEffect();
            // Up to 400 polls of 0.02 seconds, 8 seconds in all, wait for the DLightning light to
            // switch on.
            for (int i = 0; i < 400 && !flashed; i++) { Do("wait 0.02"); flashed = CityScene.GM.Lightning.DLightning.enabled; }
            Assert.True(flashed);
            CityScene.GM.Lightning.StopLightningEffect();
            // Stopping lightning sets the skybox tint back to (0.3, 0.35, 0.5).
            Assert.Equal(new Color(0.3f, 0.35f, 0.5f), CityScene.GM.Lightning.SkyBoxMaterial.GetColor("_Tint"));
        }

        [Fact]
        public void StreetLightsFollowThePlayerAndWaterFollowsTheView()
        {
            StartCity(() => PlayerPrefs.SetInt("Level1CompletedOnce", 1));
            var lamp = Find("StreetLight1").GetComponent<Light>();
            // A street light is on only while the player is inside its trigger.
            Do("enter StreetLight1");
            Assert.True(lamp.enabled);
            Do("leave StreetLight1");
            Assert.False(lamp.enabled);

            var water = Find("Water");
            var cam = Camera.main.transform.position;
            // At 500 units ahead of the camera the water surface is hidden and the paper particles
            // show; at 20 units the two swap.
            water.transform.position = cam + new Vector3(0, 0, 500);
            Do("wait 0.1");
            // The ?. and ?? false treat a null from Find as an inactive object.
            Assert.False(Find("WaterSurface")?.activeSelf ?? false);
            Assert.True(Find("PaperParticles").activeSelf);
            water.transform.position = cam + new Vector3(0, 0, 20);
            Do("wait 0.1");
            Assert.True(Find("WaterSurface").activeSelf);
            Assert.False(Find("PaperParticles")?.activeSelf ?? false);
        }
    }
}
