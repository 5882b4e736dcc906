// Scene 1's info panels and small helpers: the debug panel (TestDel) and device panel (mobileInfo) opened from the
// HUD, the FPS counter, the K screenshot key, the reward wheel's item info and volume knob, an animated character.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class CityScene
    {
        /// <summary>
        /// Builds two info panels that start hidden. Each opens from a button and closes with its
        /// own button. It also adds a few standalone helper objects, plus the reward wheel's
        /// selection handling and volume knob.
        /// </summary>
        static partial void BuildHelpers()
        {
            // The debug panel starts inactive under the Canvas. The HUD's DebugInfo button is the
            // only thing here that opens it.
            var debug = B.Obj("DebugPanel", Canvas, false);
            var td = debug.AddComponent<TestDel>();
            // These four text fields are passed to TestDel, which fills them.
            td._txtRam = B.Txt("RamText", debug);
            td._txtBattery = B.Txt("BatteryText", debug);
            td._ScreenResolution = B.Txt("ResolutionText", debug);
            td._TextureQuality = B.Txt("TextureQualityText", debug);
            B.Btn("DebugInfo", HUD, () => debug.SetActive(true));
            // Each button calls a TestDel method directly.
            B.Btn("ClearCache", debug, td.ClearingCache);
            B.Btn("TextureDefault", debug, td.textureQualityDefault);
            B.Btn("TextureLow", debug, td.textureQualitylow);
            B.Btn("TextureVeryLow", debug, td.textureQualityVerylow);
            B.Btn("HighRes", debug, td.SetHighRes);
            B.Btn("MidRes", debug, td.SetMidRes);
            B.Btn("LowRes", debug, td.SetLowRes);
            B.Btn("CloseDebug", debug, () => debug.SetActive(false));

            // The device panel is opened from a button inside the debug panel (DeviceInfo), so it
            // takes two steps to reach.
            var device = B.Obj("DeviceInfoPanel", Canvas, false);
            var mi = device.AddComponent<mobileInfo>();
            mi._operatingSystem = B.Txt("OperatingSystem", device);
            mi._deviceModel = B.Txt("DeviceModel", device);
            mi._deviceType = B.Txt("DeviceType", device);
            mi._deviceUniqueIdentifier = B.Txt("DeviceUniqueIdentifier", device);
            mi._graphicsDeviceID = B.Txt("GraphicsDeviceID", device);
            mi._graphicsDeviceVersion = B.Txt("GraphicsDeviceVersion", device);
            mi._graphicsMemorySize = B.Txt("GraphicsMemorySize", device);
            mi._operatingSystemFamily = B.Txt("OperatingSystemFamily", device);
            mi._processorCount = B.Txt("ProcessorCount", device);
            mi._processorFrequency = B.Txt("ProcessorFrequency", device);
            B.Btn("DeviceInfo", debug, () => device.SetActive(true));
            B.Btn("CloseDeviceInfo", device, () => device.SetActive(false));

            // The FPS counter and the screenshot key are separate objects under World.
            B.Obj("FPSCounter", World).AddComponent<FPSDisplay>();
            B.Obj("ScreenshotKey", World).AddComponent<CaptureScreen>();

            // The reward wheel (built with the store): the selected item's info panel and the volume knob.
            var wheelPanel = GameObject.Find("RewardWheelPanel");
            // A dfControl is added to the object that holds the dffcWheel. The item buttons are
            // parented to it and it is passed to SelectionInfo.
            var wheel = wheelPanel.GetComponentInChildren<dffcWheel>().gameObject.AddComponent<dfControl>();
            var infoObj = B.Obj("WheelInfo", wheelPanel);
            var info = infoObj.AddComponent<SelectionInfo>();
            var infoCtl = infoObj.AddComponent<dfControl>();
            B.Obj("Icon", infoObj).AddComponent<dfSprite>();
            B.Obj("Description", infoObj).AddComponent<dfLabel>();
            // Both tweens target the same info control, one running 0 to 1 and the other 1 to 0.
            info.fadeIn = infoObj.AddComponent<dfTweenFloat>();
            info.fadeIn.Target = infoCtl; info.fadeIn.StartValue = 0f; info.fadeIn.EndValue = 1f;
            info.fadeOut = infoObj.AddComponent<dfTweenFloat>();
            info.fadeOut.Target = infoCtl; info.fadeOut.StartValue = 1f; info.fadeOut.EndValue = 0f;
            var atlas = B.Add<dfAtlas>("WheelAtlas", wheelPanel);
            // Every click handler below, and the deselect button, share this one captured
            // variable.
            dfControl selected = null;
            // Three wheel items are made, each with a sprite from the wheel atlas and a
            // description.
            foreach (var (name, sprite, text) in new[] { ("WheelCash", "icon_cash", "Free cash: 500$"), ("WheelCar", "icon_car", "A sports car for a day"), ("WheelGun", "icon_gun", "A pistol with full ammo") })
            {
                var item = B.Btn(name, wheel.gameObject);
                var icon = item.gameObject.AddComponent<dfSprite>();
                icon.Atlas = atlas; icon.SpriteName = sprite;
                item.gameObject.AddComponent<WheelIcon>().Description = text;
                // The wheel's ControlSelected / ControlDeselected events, bound to SelectionInfo as the scene binds them.
                item.onClick.AddPersistentListener(() =>
                {
                    // The previous item is always deselected before the new one is selected. For
                    // example, clicking Cash and then Car sends Deselected(Cash) followed by
                    // Selected(Car). Clicking the same item twice deselects it and then selects it
                    // again.
                    if (selected != null) info.OnControlDeselected(wheel, selected);
                    selected = icon;
                    info.OnControlSelected(wheel, icon);
                });
            }
            // Pressing this deselects the current item and clears the selection. With nothing
            // selected it does nothing.
            B.Btn("WheelDeselect", wheelPanel, () => { if (selected != null) info.OnControlDeselected(wheel, selected); selected = null; });

            var knob = B.Obj("VolumeKnob", wheelPanel);
            knob.AddComponent<dfLabel>();
            var volume = knob.AddComponent<VolumeSetting>();
            // The knob's rotation is bound to VolumeSetting.KnobRotation; typed input turns it through this slider.
            var turn = B.Add<Slider>("VolumeKnobSlider", wheelPanel);
            // The slider runs from 0 to 100 and starts at 0. Each change copies its value straight
            // into KnobRotation, so a value of 50 gives 50.
            turn.minValue = 0; turn.maxValue = 100; turn.value = 0;
            turn.onValueChanged.AddListener(v => volume.KnobRotation = v);

            var dancer = B.Obj("DancerNPC", World);
            dancer.transform.position = new Vector3(-10, 0, 12);
            // PlayCharacterAnim gets the dancer's own Animator and the clip name "Dance".
            var pca = dancer.AddComponent<PlayCharacterAnim>();
            pca.anim = dancer.AddComponent<Animator>();
            pca.AnimationName = "Dance";
        }
    }
}
