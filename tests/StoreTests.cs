/*
 * Drives the main-menu shop and the city's rewarded-video panel, checking what each purchase or ad
 * result grants and saves. Unless AnswerPaid is set, the store answers unpaid, so purchase
 * requests are only logged and no PlayerPrefs key appears. One test sets
 * AndroidInAppPurchases.AnswerPaid to watch grants and button hiding. It then starts again to see
 * the bought buttons stay hidden. Both video tests run with no ad network and get a Failed result.
 */
using Example;
using GSSAndroidInApp;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StoreTests : Play
    {
        [Fact]
        public void EachPurchaseAsksForItsProductAndUnpaidGrantsNothing()
        {
            Start();
            var o = Do("wait 1", "click Shop", "click UnlockAllLevels", "click RemoveAds", "click UnlockAllAndRemoveAds", "click Coins10000", "click Coins150000NoAds");
            // The product ids follow the order of the clicks above; each one must be logged with
            // the not-paid note.
            foreach (var id in new[] { "unlock_all_levels", "remove_ads", "unlock_all_and_remove_ads", "coins_10000", "coins_150000_remove_ads" })
                Assert.Contains("purchase of " + id + " requested; no store, not paid", o);
            Assert.Contains("[analytics] Firebase: Purchase: Remove ads Clicked", o);
            // None of the keys that a paid purchase writes may exist after these unpaid clicks.
            Assert.False(PlayerPrefs.HasKey("AllLevelsUnlocked") || PlayerPrefs.HasKey("ShowAds") || PlayerPrefs.HasKey("Cash"));
            Assert.Contains("UnlockAllLevels, RemoveAds, UnlockAllAndRemoveAds", Screen());
        }

        [Fact]
        public void PaidProductsGrantWhatPurchaseSuccessfulSaysAndARestartKeepsTheButtonsHidden()
        {
            Start();
            // AnswerPaid is static, so the finally block resets it; without that, later tests
            // would get paid answers.
            AndroidInAppPurchases.AnswerPaid = true;
            try
            {
                Do("wait 1", "click Shop", "click Coins10000", "click Coins20000", "click RemoveAds");
                // Two coin packs add up: 10000 + 20000 = 30000 in saved cash.
                Assert.Equal(30000f, PlayerPrefs.GetFloat("Cash"));
                Assert.Equal(1, PlayerPrefs.GetInt("ShowAds"));
                var s = Screen();
                // Buying RemoveAds hides both buttons that remove ads and leaves UnlockAllLevels
                // on screen.
                Assert.DoesNotContain("RemoveAds,", s);
                Assert.DoesNotContain("UnlockAllAndRemoveAds", s);
                Assert.Contains("UnlockAllLevels", s);
                Do("click UnlockAllLevels");
                Assert.Equal(1, PlayerPrefs.GetInt("AllLevelsUnlocked"));
                // Once all levels are also unlocked, the free-coins video button is gone as well.
                Assert.DoesNotContain("FreeCoinsVideo", Screen());
            }
            finally { AndroidInAppPurchases.AnswerPaid = false; }
            // This start runs unpaid, so only saved state can keep the bought buttons hidden while
            // the coin packs stay on offer.
            Start();
            var again = Do("wait 1", "click Shop", "show");
            Assert.DoesNotContain("UnlockAllLevels", again);
            Assert.DoesNotContain("RemoveAds", again);
            Assert.Contains("Coins10000", again);
        }

        [Fact]
        public void TheRewardedVideoPopupFindsNoAdAndShowsTheNotAvailablePanel()
        {
            Start();
            Assert.Contains("RewardVideoPopupPanel", Do("wait 1", "click Shop", "click FreeCoinsVideo", "show"));
            Assert.DoesNotContain("RewardVideoPopupPanel", Do("click CloseVideoPopup", "show"));
            var o = Do("click FreeCoinsVideo", "click WatchVideo", "show");
            Assert.Contains("RewardVideo (Failed = ShowReward)", o);
            Assert.Contains("VideoNotAvailablePanel", o);
            // The not-available panel closes by itself within the 1.5-second wait.
            Assert.DoesNotContain("VideoNotAvailablePanel", Do("wait 1.5", "show"));
        }

        [Fact]
        public void TheCityRewardedVideoFailsAndTheCodeStillGivesTheCashReward()
        {
            StartCity(() => { PlayerPrefs.SetInt("Level1CompletedOnce", 1); PlayerPrefs.SetFloat("Cash", 50); });
            var o = Do("wait 2", "click FreeCashVideo", "show");
            Assert.Contains("RewardedPanel", o);
            // The game is paused while the rewarded panel is open; the later check on o, taken
            // after closing, shows the pause is lifted.
            Assert.Contains("(paused)", o);
            o = Do("click WatchRewardedVideo", "wait 1.5", "click CloseRewarded", "show");
            Assert.Contains("show 'rewardedVideo' requested; no ad network, result Failed", o);
            // Even with the Failed result, cash rises from the seeded 50 to 150, and the reward
            // type is reset to none.
            Assert.Contains("Cash: $150", Do("wait 5", "show"));
            Assert.Equal(150f, CityScene.GM.playerInventory[0].resourceValue);
            Assert.Equal(RewardedAdManager.RewardType.none, CityScene.GM.rewardManager.rewardType);
            Assert.DoesNotContain("(paused)", o);
        }
    }
}
