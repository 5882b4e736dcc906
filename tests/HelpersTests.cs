/*
 * Exercises helper features of the city scene through typed commands: the debug panel's device
 * readouts with its resolution and texture buttons, the K screenshot key with its PlayerPrefs
 * counter, the wheel menu's info fade and volume knob, and the PlayerPrefsX bool store. Each city
 * test seeds Level1CompletedOnce before booting, then asserts on the text that show prints or
 * reads engine and component state directly.
 */
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HelpersTests : Play
    {
        [Fact]
        public void DebugPanelShowsDeviceFiguresAndItsButtonsSetResolutionAndTextureLimit()
        {
            StartCity(() => PlayerPrefs.SetInt("Level1CompletedOnce", 1));
            try
            {
                // The screen starts at 2340 x 1080, so the expected sizes follow from it: 1560 x
                // 720 is two thirds of each side and 1248 x 576 is 8/15 of each. The finally block
                // sets it back so that a failed assertion does not leave later tests at a reduced
                // size.
                UnityEngine.Screen.SetResolution(2340, 1080, true);
                var s = Do("wait 2", "click DebugInfo", "show");
                Assert.Contains("RamText: RAM: " + SystemInfo.systemMemorySize, s);
                Assert.Contains("BatteryText: Btry : 0.8", s);
                Assert.Contains("ResolutionText: 2340 x 1080", s);
                Assert.Contains("ResolutionText: 1560 x 720", Do("click MidRes", "show"));
                Assert.Contains("ResolutionText: 1248 x 576", Do("click LowRes", "show"));
                // The label and the engine value are checked together: TextureVeryLow is expected
                // to set masterTextureLimit to 2 and TextureDefault to bring it back to 0.
                Assert.Contains("TextureQualityText: 2", Do("click TextureVeryLow", "show"));
                Assert.Equal(2, QualitySettings.masterTextureLimit);
                Assert.Contains("TextureQualityText: 0", Do("click TextureDefault", "show"));
                s = Do("click DeviceInfo", "show");
                Assert.Contains("ProcessorCount: processorCount : " + SystemInfo.processorCount, s);
                Assert.Contains("DeviceModel: deviceModel : " + SystemInfo.deviceModel, s);
                Assert.Matches(@"\d+\.\d ms \(\d+ fps\)", string.Join(" ", GUI.Labels));
            }
            finally { UnityEngine.Screen.SetResolution(2340, 1080, true); }
        }

        [Fact]
        public void KeyKWritesNumberedScreenshots()
        {
            // Seeding the Screenshot counter at 7 makes the two K presses write Screenshot7.png
            // and Screenshot8.png and leave the counter at 9, one past the last file written.
            StartCity(() => { PlayerPrefs.SetInt("Level1CompletedOnce", 1); PlayerPrefs.SetInt("Screenshot", 7); });
            var o = Do("key K", "key K");
            var dir = Application.persistentDataPath;
            Assert.Contains("Screenshot7.png", o);
            Assert.Contains("Screenshot8.png", o);
            Assert.True(File.Exists(Path.Combine(dir, "Screenshot8.png")));
            Assert.Equal(9, PlayerPrefs.GetInt("Screenshot"));
            // The images land in persistentDataPath and not in the temporary prefs file, so the
            // test removes them itself; the base Dispose deletes only the prefs file.
            File.Delete(Path.Combine(dir, "Screenshot7.png")); File.Delete(Path.Combine(dir, "Screenshot8.png"));
        }

        [Fact]
        public void WheelItemsFadeTheirInfoInAndOutAndTheKnobShowsThePercentage()
        {
            StartCity(() => PlayerPrefs.SetInt("Level1CompletedOnce", 1));
            var info = Find("WheelInfo").GetComponent<dfControl>();
            Do("wait 1");
            Assert.Equal(0f, info.Opacity);
            Do("click WheelCar", "wait 1");
            Assert.Equal(1f, info.Opacity);
            Assert.Equal("icon_car", Find("Icon").GetComponent<dfSprite>().SpriteName);
            Assert.Equal("A sports car for a day", Find("Description").GetComponent<dfLabel>().Text);
            Do("click WheelDeselect", "wait 1");
            Assert.Equal(0f, info.Opacity);
            // Setting the slider to 25 is expected to make the knob read 75.00%, that is 100 minus
            // the slider value shown with two decimals.
            Find("VolumeKnobSlider").GetComponent<UnityEngine.UI.Slider>().value = 25;
            Assert.Equal("75.00%", Find("VolumeKnob").GetComponent<dfLabel>().Text);
            Assert.Equal("Dance", Find("DancerNPC").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Dance") ? "Dance" : "");
        }

        [Fact]
        public void PlayerPrefsXKeepsABoolAndAMissingKeyReadsItsDefault()
        {
            Start();
            Assert.True(PlayerPrefsX.GetBool("nope", true));
            // With no default given, a missing key reads false.
            Assert.False(PlayerPrefsX.GetBool("nope"));
            PlayerPrefsX.SetBool("flag", true);
            Assert.True(PlayerPrefsX.GetBool("flag", false));
            PlayerPrefsX.SetBool("flag", false);
            Assert.False(PlayerPrefsX.GetBool("flag", true));
        }
    }
}
