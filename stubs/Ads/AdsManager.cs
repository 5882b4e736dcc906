// Stand-in for the game's AdMob banner wrapper AdsManager (no Unity here, no ad network): banner requests are printed and no banner is shown.
using UnityEngine;

public class AdsManager
{
    private static AdsManager _instance;

    public static AdsManager instance
    {
        get
        {
            if (_instance == null)
                _instance = new AdsManager();
            return _instance;
        }
    }

    public void ShowAdmobBannerLarge()
    {
        Host.Out.WriteLine("[ad] AdsManager: large banner requested; no ad network, no banner shown");
    }

    public void hidebannerLarge()
    {
        Host.Out.WriteLine("[ad] AdsManager: hide large banner");
    }
}
