// Scene 0, the main menu: the objects its scripts use, their Inspector fields and each button's onClick.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Example
{
    /// <summary>
    /// Builds scene 0 in code: each object the menu's scripts reference is created here and stored
    /// in their fields, so those fields are set by this code.
    /// </summary>
    public static class MainMenuScene
    {
        /// <summary>
        /// Order matters: each reference is stored on mc as its object is made, MenuStore.Build
        /// runs only after mc.ShopPanel exists, and B.FinishScene(mc) comes last, once the fields
        /// above are set.
        /// </summary>
        public static void Build()
        {
            var canvas = B.Obj("Canvas");
            canvas.AddComponent<Canvas>();

            var menu = B.Obj("MainMenu", canvas);
            var mc = menu.AddComponent<MainMenuController>();
            menu.AddComponent<AudioSource>();
            menu.AddComponent<VideoPlayer>();
            // The controller's AudioSource and VideoPlayer sit on the menu object itself, while
            // bgMusic points at a second AudioSource on a child, so the music has a source of its
            // own.
            mc.bgMusic = B.Add<AudioSource>("BgMusic", menu);

            var gs = B.Add<GraphicsSettings>("GraphicsSettings", canvas);
            // GraphicsSettings gets a back-reference to the controller, and its setters are wired
            // to the graphics option buttons further down.
            gs.mc = mc;

            // The menu items animate in: each item's tween shows its button.
            mc.MMPanel = B.Obj("MMPanel", canvas);
            // Index 1 must stay LoadGame for the loadGameBut lookup below. Delays rise from 0.1 to
            // 0.7, and some items share a value, such as GunShop and ClothShop at 0.5.
            var items = new[]
            {
                Item(mc.MMPanel, "NewGame", 0.1f, mc.CheckWarning),
                Item(mc.MMPanel, "LoadGame", 0.2f, mc.LoadGame),
                Item(mc.MMPanel, "Settings", 0.3f, () => mc.Settings(true)),
                Item(mc.MMPanel, "Shop", 0.4f, () => mc.InAppShop(true)),
                Item(mc.MMPanel, "GunShop", 0.5f, () => mc.TakemetoThisShop("gunshop")),
                Item(mc.MMPanel, "ClothShop", 0.5f, () => mc.TakemetoThisShop("clothshop")),
                Item(mc.MMPanel, "Rate", 0.6f, mc.Rate),
                Item(mc.MMPanel, "Privacy", 0.6f, mc.PrivacyPolicy),
                Item(mc.MMPanel, "More", 0.6f, mc.More),
                Item(mc.MMPanel, "CloseApp", 0.7f, mc.CloseApp),
            };
            mc.MMItems = items;
            // Item returns the wrapper, not the button, so the button is its first child.
            // Reordering the array or the wrapper's children would disable a different button.
            mc.loadGameBut = items[1].transform.GetChild(0).GetComponent<Button>();
            mc.loadGameBut.interactable = false;

            mc.FadePanel = B.Obj("FadePanel", canvas);
            B.Tween(mc.FadePanel);
            mc.ShutterParent = B.Obj("ShutterParent", canvas);
            mc.ShutterParent.AddComponent<ShutterParent>();
            B.Tween(B.Obj("ShutterTop", mc.ShutterParent));
            B.Tween(B.Obj("ShutterBottom", mc.ShutterParent));

            // The warning's window tweens open the first time the panel shows (ActivateOnEnable).
            mc.warningPanel = B.Obj("WarningPanel", canvas, false);
            var warning = B.Obj("WarningWindow", mc.warningPanel, false);
            mc.warningPanel.AddComponent<ActivateOnEnable>().EasyTweenStart = B.Tween(mc.warningPanel);
            // GetComponent finds the EasyTween just added on the panel. Pointing its rectTransform
            // at the window makes the tween move the window rather than the panel.
            mc.warningPanel.GetComponent<EasyTween>().rectTransform = warning.AddComponent<RectTransform>();
            B.Txt("WarningText", warning, "Starting a new game deletes your saved progress.");
            // NewGame only calls CheckWarning, so in this scene PlayButton is reached only through
            // Yes. Yes also carries a second listener that hides the panel, while No only hides
            // it.
            B.Btn("WarningYes", warning, mc.PlayButton).onClick.AddPersistentListener(() => mc.warningPanel.SetActive(false));
            B.Btn("WarningNo", warning, () => mc.warningPanel.SetActive(false));

            mc.videoBlack = B.Obj("VideoBlack", canvas, false);
            mc.StoryVideo = B.Obj("StoryVideo", canvas, false);
            B.Btn("Back", mc.StoryVideo, mc.BackToMM);

            mc.loading = B.Obj("Loading", canvas, false);
            mc.loadingScript = mc.loading.AddComponent<loading>();
            mc.loadingScript.loadingPercent = B.Txt("LoadingPercent", mc.loading);
            mc.loadingScript.loadingbar = B.Img("LoadingBar", mc.loading);
            mc.loadingScript.logo = B.Img("Logo", mc.loading);
            var hints = B.Add<hintLoading>("Hints", mc.loading);
            hints.hints = new[] { "Hint: buy health at the diner.", "Hint: lockpicks open locked cars.", "Hint: the police cool down over time." };
            // The text starts on hints[0], so the hints array set above must not be empty.
            hints.hint_text = B.Txt("HintText", hints.gameObject, hints.hints[0]).gameObject;
            mc.loadingScript.hints = hints;
            B.Add<RotateLoading>("Spinner", mc.loading).speed = 75f;

            mc.currentCash = B.Txt("CurrentCash", canvas);
            mc.ShopPanel = B.Obj("ShopPanel", canvas, false);
            B.Btn("ShopBack", mc.ShopPanel, () => mc.InAppShop(false));
            // Runs after ShopPanel is assigned, because it builds the whole store onto
            // mc.ShopPanel.
            MenuStore.Build(mc);

            mc.SettingsPanel = B.Obj("SettingsPanel", canvas, false);
            mc.Graphics_Btn = B.Btn("GraphicsTab", mc.SettingsPanel, mc.OpenGraphicsPanel).gameObject;
            mc.Audio_Btn = B.Btn("AudioTab", mc.SettingsPanel, mc.OpenAudioPanel).gameObject;
            mc.Controls_Btn = B.Btn("ControlsTab", mc.SettingsPanel, mc.OpenControlsPanel).gameObject;
            B.Btn("SettingsBack", mc.SettingsPanel, () => mc.Settings(false));
            mc.GraphicsPanel = B.Obj("GraphicsPanel", mc.SettingsPanel);
            mc.AudioPanel = B.Obj("AudioPanel", mc.SettingsPanel, false);
            mc.ControlsPanel = B.Obj("ControlsPanel", mc.SettingsPanel, false);
            // Options makes one button per level. Texture with a count of 3 gives Texture0 to
            // Texture2, which call gs.SetTextureQuality with 0, 1 and 2; the two-button options
            // pass 0 and 1.
            mc.textureQuality = Options(mc.GraphicsPanel, "Texture", 3, gs.SetTextureQuality);
            mc.shadowOnOff = Options(mc.GraphicsPanel, "Shadows", 2, gs.SetShadows);
            mc.shadowResolution = Options(mc.GraphicsPanel, "ShadowRes", 3, gs.SetShadowResolution);
            mc.AA_OnOff = Options(mc.GraphicsPanel, "AA", 2, gs.SetAA);
            mc.reflectionResolution = Options(mc.GraphicsPanel, "Reflection", 3, gs.SetReflectionsResolution);

            B.Add<SetMobileResolution>("MobileResolution", canvas);
            // The shop scene builds these prompts again and relies on the later copy removing
            // itself.
            SystemControllers();
            B.FinishScene(mc);
        }

        /// <summary>
        /// The wrapper carries PlayUIAnim with the delay. Its tween is aimed at the button's
        /// RectTransform, so the button is what moves. The wrapper is what MMItems holds.
        /// </summary>
        static GameObject Item(GameObject panel, string name, float delay, UnityEngine.Events.UnityAction click)
        {
            var item = B.Obj(name + "Item", panel);
            var anim = item.AddComponent<PlayUIAnim>();
            anim.delay = delay;
            var button = B.Btn(name, item, click, false);
            B.Tween(item).rectTransform = button.gameObject.AddComponent<RectTransform>();
            return item;
        }

        static Button[] Options(GameObject panel, string name, int count, System.Action<int> set)
        {
            var r = new Button[count];
            // The copy v is needed because a for loop has a single i shared by every iteration.
            // Lambdas capturing i would all see its final value, so a three-button row would call
            // set(3).
            for (int i = 0; i < count; i++) { int v = i; r[i] = B.Btn(name + i, panel, () => set(v)); }
            return r;
        }

        /// <summary>The rate-us and exit prompts (SC_Manager), kept across scenes; a later copy removes itself (its Start).</summary>
        public static void SystemControllers()
        {
            var root = B.Obj("SC_Manager");
            var sc = root.AddComponent<SC_Manager>();
            // Each prompt is a root with a panel inside, both created with the false flag. Each
            // panel gets its own tween, and its two buttons are kept on SC_Manager as GameObjects.
            sc.RPU_Root = B.Obj("RateUsRoot", root, false);
            sc.RPU_Panel = B.Obj("RateUsPanel", sc.RPU_Root, false);
            B.Tween(sc.RPU_Panel);
            sc.RPU_RateButton = B.Btn("RateUsRate", sc.RPU_Panel, sc.RPU_RateUS).gameObject;
            sc.RPU_NotNowButton = B.Btn("RateUsNotNow", sc.RPU_Panel, sc.RPU_NotNow).gameObject;
            sc.EP_Root = B.Obj("ExitRoot", root, false);
            sc.EP_Panel = B.Obj("ExitPanel", sc.EP_Root, false);
            B.Tween(sc.EP_Panel);
            sc.EP_YesButton = B.Btn("ExitYes", sc.EP_Panel, sc.EP_YesEvent).gameObject;
            sc.EP_NoButton = B.Btn("ExitNo", sc.EP_Panel, sc.EP_NoEvent).gameObject;
        }
    }
}
