// Scene 0's in-app store: PurchaseCoins and InappSucessEventsFS on the menu's ShopPanel, each purchase button wired to
// its PurchaseCoins method, and the rewarded-video popup with its not-available notice.
using UnityEngine;

namespace Example
{
    public static class MenuStore
    {
        /// <summary>
        /// Needs mc.ShopPanel to exist already, since the store's components and all its buttons go
        /// onto it.
        /// </summary>
        public static void Build(MainMenuController mc)
        {
            var shop = mc.ShopPanel;
            var pc = shop.AddComponent<PurchaseCoins>();
            shop.AddComponent<InappSucessEventsFS>()._mmc = mc;
            // The product ID strings are set in code here. Each buy button below calls the
            // PurchaseCoins method for the matching amount.
            pc.UnlockedAllLevelsId = "unlock_all_levels";
            pc.RemoveAdds_ID = "remove_ads";
            pc.Both = "unlock_all_and_remove_ads";
            pc._Coins10000 = "coins_10000";
            pc._Coins20000 = "coins_20000";
            pc._Coins30000 = "coins_30000";
            pc._Coins50000 = "coins_50000";
            pc._Coins100000 = "coins_100000";
            pc._Coins150000 = "coins_150000";
            pc._Coins150000Ads = "coins_150000_remove_ads";

            // Only these three unlock buttons are kept on PurchaseCoins as GameObjects. The coin
            // and restore buttons are not referenced after wiring.
            pc.UnlockAllLevelsPurchase = B.Btn("UnlockAllLevels", shop, pc.UnlockedAllLevels).gameObject;
            pc.RemoveAdds = B.Btn("RemoveAds", shop, pc.RemoveAdsPermanent).gameObject;
            pc.Doboth = B.Btn("UnlockAllAndRemoveAds", shop, pc.BothUnlock).gameObject;
            B.Btn("Coins10000", shop, pc.Buy10000Coins);
            B.Btn("Coins20000", shop, pc.Buy20000Coins);
            B.Btn("Coins30000", shop, pc.Buy30000Coins);
            B.Btn("Coins50000", shop, pc.Buy50000Coins);
            B.Btn("Coins100000", shop, pc.Buy100000Coins);
            B.Btn("Coins150000", shop, pc.Buy150000Coins);
            B.Btn("Coins150000NoAds", shop, pc.Buy150000CoinsAds);
            B.Btn("RestorePurchases", shop, pc.RestorePurchase);

            // The shop button, the popup's WatchVideo button and its close button all call
            // pc.WatchVideo. They differ only by the string passed: showpopup, showad or
            // hidePopup.
            pc.RewardedVideoButton = B.Btn("FreeCoinsVideo", shop, () => pc.WatchVideo("showpopup")).gameObject;
            pc.RewardVideoPOpup = B.Obj("RewardVideoPopupPanel", shop, false);
            B.Txt("RewardVideoText", pc.RewardVideoPOpup, "Watch a video for free coins?");
            B.Btn("WatchVideo", pc.RewardVideoPOpup, () => pc.WatchVideo("showad"));
            B.Btn("CloseVideoPopup", pc.RewardVideoPOpup, () => pc.WatchVideo("hidePopup"));
            // The not-available panel gets only a text here, with no button of its own.
            pc.VideoNotAvalible = B.Obj("VideoNotAvailablePanel", shop, false);
            B.Txt("VideoNotAvailableText", pc.VideoNotAvalible, "No video available right now.");
        }
    }
}
