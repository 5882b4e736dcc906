// Stand-in for the ConsoliAds ad-mediation SDK (no Unity here, no ad network): an interstitial request is printed and no ad is shown.
using UnityEngine;

public class ConsoliAds
{
    private static ConsoliAds instance;

    public static ConsoliAds Instance
    {
        get
        {
            if (instance == null)
                instance = new ConsoliAds();
            return instance;
        }
    }

    public void ShowInterstitial(int sceneIndex)
    {
        Host.Out.WriteLine("[ad] ConsoliAds: interstitial requested (scene index " + sceneIndex + "); no ad network, no ad shown");
    }
}
