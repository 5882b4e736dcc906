/*
 * Runs a store screen that sells coin packs, a remove-ads unlock, an all-levels unlock and a
 * bundle of both, and also offers a rewarded video ad. Button handlers pass a product id field to
 * AndroidInAppPurchases.PurchaseItem, with this component as the event receiver.
 * PurchaseSuccessful then matches the id it receives and sets PlayerPrefs flags, hides offer
 * objects, logs analytics or grants coins through InappSucessEventsFS. The PlayerPrefs keys
 * AllLevelsUnlocked, ShowAds and DidBoth are the shared state: PurchaseSuccessful writes them and
 * Start reads them on the next load, so offers that are already owned stay hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Firebase.Analytics;
using GSSAndroidInApp;

public class PurchaseCoins : MonoBehaviour, IinAppPurchaseEvents
{

    /// <summary>
    /// Product ids that PurchaseSuccessful compares in an else-if chain. If two fields hold the
    /// same id, only the earlier branch runs.
    /// </summary>
    public string UnlockedAllLevelsId = "android.test.purchased";
    public string RemoveAdds_ID;
    public string Both;
    public string _Coins10000;
    public string _Coins20000;
    public string _Coins30000,
        _Coins50000,
        _Coins100000,
        _Coins150000,
        _Coins150000Ads;

    /// <summary>
    /// Offer objects that are hidden once their product is owned. Doboth is the bundle offer, so
    /// buying either single unlock hides it as well.
    /// </summary>
    public GameObject UnlockAllLevelsPurchase;
    public GameObject RemoveAdds;
    public GameObject Doboth;
    public GameObject RewardVideoPOpup;
    public GameObject VideoNotAvalible;
    public GameObject RewardedVideoButton;

    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a key that was never set, so a fresh install shows every offer.
        if (PlayerPrefs.GetInt("AllLevelsUnlocked") == 1)
        {
            UnlockAllLevelsPurchase.SetActive(false);
            RewardedVideoButton.SetActive(false);
            Doboth.SetActive(false);
        }

        if (PlayerPrefs.GetInt("ShowAds") == 1)
        {
            RemoveAdds.SetActive(false);
            Doboth.SetActive(false);
        }

        // The bundle flag hides all four objects, which matches what the AllLevelsUnlocked and
        // ShowAds checks above hide together.
        if (PlayerPrefs.GetInt("DidBoth") == 1)
        {
            Doboth.SetActive(false);
            UnlockAllLevelsPurchase.SetActive(false);
            RemoveAdds.SetActive(false);
            RewardedVideoButton.SetActive(false);
        }
    }

    public void PurchaseSuccessful(string id)
    {
        // Each branch both persists the flag and hides the objects right away, so the screen
        // changes without a reload.
        if (id == RemoveAdds_ID)
        {
            PlayerPrefs.SetInt("ShowAds", 1);
            RemoveAdds.SetActive(false);
            Doboth.SetActive(false);

            FirebaseAnalytics.LogEvent("Purchase", "Remove Ads Successfull", "Removeads");

        }
        else if (id == UnlockedAllLevelsId)
        {
            PlayerPrefs.SetInt("AllLevelsUnlocked", 1);
            UnlockAllLevelsPurchase.SetActive(false);
            RewardedVideoButton.SetActive(false);
            Doboth.SetActive(false);
            FirebaseAnalytics.LogEvent("Purchase", "Unlocked all level Purchased Successfully", "UnlockAllLevels");
        }
        else if (id == Both)
        {
            PlayerPrefs.SetInt("AllLevelsUnlocked", 1);
            PlayerPrefs.SetInt("ShowAds", 1);
            PlayerPrefs.SetInt("DidBoth", 1);
            RemoveAdds.SetActive(false);
            Doboth.SetActive(false);
            UnlockAllLevelsPurchase.SetActive(false);
            RewardedVideoButton.SetActive(false);
            FirebaseAnalytics.LogEvent("Purchase", "Both Successfull", "Both Purchase");
        }
        else if (id == _Coins10000)
        {
            // The reward target is looked up at call time, so the scene must contain an
            // InappSucessEventsFS when the purchase completes.
            FindObjectOfType<InappSucessEventsFS>().RewardCompleteOf10000();
        }
        else if (id == _Coins20000)
        {
            FindObjectOfType<InappSucessEventsFS>().RewardCompleteOf20000();
        }
        else if (id == _Coins30000)
        {
            FindObjectOfType<InappSucessEventsFS>().RewardCompleteOf30000();
        }
        else if (id == _Coins50000)
        {
            FindObjectOfType<InappSucessEventsFS>().RewardCompleteOf50000();
        }
        else if (id == _Coins100000)
        {
            FindObjectOfType<InappSucessEventsFS>().RewardCompleteOf100000();
        }
        else if (id == _Coins150000)
        {
            FindObjectOfType<InappSucessEventsFS>().RewardCompleteOf150000();
        }
        else if (id == _Coins150000Ads)
        {
            // This pack grants the 150000-coin reward and also sets the same ShowAds flag as the
            // remove-ads product.
            PlayerPrefs.SetInt("ShowAds", 1);
            RemoveAdds.SetActive(false);
            FindObjectOfType<InappSucessEventsFS>().RewardCompleteOf150000();
        }

    }

    /// <summary>
    /// The command strings are matched exactly and are case-sensitive. Any other value does
    /// nothing.
    /// </summary>
    public void WatchVideo(string todo)
    {
        if (todo == "showpopup")
        {
            RewardVideoPOpup.SetActive(true);
        }
        else if (todo == "hidePopup")
        {
            RewardVideoPOpup.SetActive(false);
        }
        else if (todo == "showad")
        {
            // The popup is hidden after ShowAd in both cases. When no ad is ready, ShowAd has
            // already hidden it.
            ShowAd();
            RewardVideoPOpup.SetActive(false);
        }
    }

    public void ShowAd()
    {

        FirebaseAnalytics.LogEvent("RewardVideo", "VideoClicked", "ShowReward");

        string zoneId = "rewardedVideo";
        Debug.Log("rewardedvideo");
        ShowOptions options = new ShowOptions();
        // The callback is attached before the readiness check, but it is only used when Show is
        // actually called.
        options.resultCallback = AdCallbackhanler;
        if (Advertisement.IsReady(zoneId))
        {
            Advertisement.Show(zoneId, options);
        }
        else
        {
            VideoNotAvalible.SetActive(true);
            RewardVideoPOpup.SetActive(false);
            // Shows the not-available notice for one second of scaled game time. The coroutine
            // runs on this component, so it stops if the object is disabled.
            StartCoroutine(Notavail());
            FirebaseAnalytics.LogEvent("RewardVideo", "Failed", "ShowReward");
        }
    }

    IEnumerator Notavail()
    {
        yield return new WaitForSeconds(1);
        VideoNotAvalible.SetActive(false);
    }

    /// <summary>
    /// Only logs the outcome reported for the shown ad.
    /// </summary>
    void AdCallbackhanler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
        }
    }




    public void RestorePurchase()
    {
    }
    /// <summary>
    /// The three unlock buttons log a click event before starting the purchase. The coin buttons
    /// start the purchase directly.
    /// </summary>
    public void UnlockedAllLevels()
    {
        FirebaseAnalytics.LogEvent("Purchase: Unlock all levels Clicked");
        AndroidInAppPurchases.PurchaseItem(UnlockedAllLevelsId, this);
    }
    public void RemoveAdsPermanent()
    {
        FirebaseAnalytics.LogEvent("Purchase: Remove ads Clicked");
        AndroidInAppPurchases.PurchaseItem(RemoveAdds_ID, this);
    }
    public void BothUnlock()
    {
        FirebaseAnalytics.LogEvent("Purchase: Do Both Clicked");
        AndroidInAppPurchases.PurchaseItem(Both, this);
    }
    public void Buy10000Coins()
    {
        AndroidInAppPurchases.PurchaseItem(_Coins10000, this);
    }
    public void Buy20000Coins()
    {
        AndroidInAppPurchases.PurchaseItem(_Coins20000, this);
    }
    public void Buy30000Coins()
    {
        AndroidInAppPurchases.PurchaseItem(_Coins30000, this);
    }
    public void Buy50000Coins()
    {
        AndroidInAppPurchases.PurchaseItem(_Coins50000, this);
    }
    public void Buy100000Coins()
    {
        AndroidInAppPurchases.PurchaseItem(_Coins100000, this);
    }
    public void Buy150000Coins()
    {
        AndroidInAppPurchases.PurchaseItem(_Coins150000, this);
    }    
    public void Buy150000CoinsAds()
    {
        AndroidInAppPurchases.PurchaseItem(_Coins150000Ads, this);
    }

    public void BuyCoins10000()
    {
        AndroidInAppPurchases.PurchaseItem("android.test.purchased", this);
    }
    public void BuyCoins3000DUMMY()
    {
        Debug.Log("han");
        Debug.Log("bhai");
        AndroidInAppPurchases.PurchaseItem("android.test.purchased", this);
    }



    /// <summary>
    /// Only prints a message.
    /// </summary>
    public void RestoreSuccessful()
    {
        print("Restore_Succesf");
    }

    /// <summary>
    /// Only prints a message, and the received id is not used.
    /// </summary>
    public void transactionSuccessfulEvent(string restoreID)
    {
        print("Transaction_Succesf");
    }
}
