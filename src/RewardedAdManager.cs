/*
 * Shows a rewarded video and grants the reward chosen by rewardType when the video finishes or
 * fails to show; a skip grants nothing. GiveReward waits one real-time second, then applies the
 * reward through the GameManager that Start finds by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class RewardedAdManager : MonoBehaviour
{
    public enum RewardType { none, isMoney, isEnergy, IsLevelUnlocked, IsCarGas, IsCarRepair}
    public RewardType rewardType;
    public int rewardNo;

    GameManager gm;
    public static bool isLHShownOnce;

    void Start()
    {
        if (!Advertisement.isInitialized) { Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID"); Advertisement.debugMode = false; }

        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    /// <summary>
    /// rewardNo is cast straight to the enum: 1 gives isMoney and 4 gives IsCarGas. Values with no
    /// branch in GiveReward grant nothing.
    /// </summary>
    public void ShowRewardedAd () { rewardType = (RewardType)rewardNo; ShowRewardedVideo(); }

    void ShowRewardedVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            AnalyticsEvent.AdComplete(true, null, rewardType.ToString());
            StartCoroutine("GiveReward");
        }

        else if (result == ShowResult.Skipped)
        {
            AnalyticsEvent.AdSkip(true, null, rewardType.ToString());
        }

        else if (result == ShowResult.Failed)
        {
            AnalyticsEvent.Custom("AdFailed For : " + rewardType.ToString());
            StartCoroutine("GiveReward");
        }
    }

    public IEnumerator GiveReward()
    {
        // A real-time wait, so it still completes while the game is paused with timeScale 0.
        yield return new WaitForSecondsRealtime(1f);
        if (rewardType == RewardType.isMoney)
        {
            gm.AddResource (GameManager.ResourceType.Cash, 100);
            gm.UseItem();
            // Only this branch resets rewardType, so any other type stays set until the next
            // ShowRewardedAd.
            rewardType = RewardType.none;
            AnalyticsEvent.PostAdAction(true, null, "CashReceived_Video");
        }

        else if(rewardType == RewardType.isEnergy)
        {
            gm.UseItem();
            AnalyticsEvent.PostAdAction(true, null, "HealthReceived_Video");
        }

        else if (rewardType == RewardType.IsCarGas)
        {
            gm.currentFuelStation.VideoFillTank();
            AnalyticsEvent.PostAdAction(true, null, "GasReceived_Video");
        }

        else if (rewardType == RewardType.IsCarRepair)
        {
            gm.currentRepairShop.watchVideoToRepair();
            AnalyticsEvent.PostAdAction(true, null, "RepairReceived_Video");
        }
    }
}
