// Scene 1's rewarded videos and analytics: RewardedAdManager with the HUD's free-cash offer and its rewarded panel,
// GameAnalyCall's level events, and the Daikon Forge spin-again and load-level buttons of the reward wheel.
using UnityEngine;

namespace Example
{
    public static partial class CityScene
    {
        static partial void BuildStore()
        {
            GM.rewardManager = B.Add<RewardedAdManager>("RewardedAdManager", World);
            B.Btn("FreeCashVideo", HUD, () => GM.ShowRewardedPanel((int)RewardedAdManager.RewardType.isMoney));
            UI.rewardedPanel = B.Obj("RewardedPanel", Canvas, false);
            B.Txt("RewardedText", UI.rewardedPanel, "Watch a video for free cash!");
            B.Btn("WatchRewardedVideo", UI.rewardedPanel, GM.rewardManager.ShowRewardedAd);
            var close = B.Btn("CloseRewarded", UI.rewardedPanel, () => UI.rewardedPanel.SetActive(false));
            close.onClick.AddPersistentListener(() => HUD.SetActive(true));
            close.onClick.AddPersistentListener(() => GM.PauseGame(1));

            B.Obj("Analytics", World).AddComponent<GameAnalyCall>();

            var wheelPanel = B.Obj("RewardWheelPanel", Canvas);
            var wheel = B.Add<dffcWheel>("RewardWheel", wheelPanel);
            var spin = B.Btn("SpinAgain", wheelPanel);
            spin.gameObject.AddComponent<dfControl>();
            var again = spin.gameObject.AddComponent<SpinAgainButton>();
            again.wheelControl = wheel;
            spin.onClick.AddPersistentListener(() => again.SendMessage("OnClick")); // Daikon Forge sends OnClick to a clicked control
            var toMenu = B.Btn("WheelMainMenu", wheelPanel);
            toMenu.gameObject.AddComponent<dfControl>();
            toMenu.gameObject.AddComponent<LoadLevelButton>().LevelName = "MainMenu";
            toMenu.onClick.AddPersistentListener(() => toMenu.SendMessage("OnClick"));
        }
    }
}
