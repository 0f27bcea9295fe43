// Stand-in for the Yumi ad mediation SDK: a rewarded video that, when ready, reports its reward at
// once, and an interstitial that only prints. Nothing is shown and no ad network is reached.
using System;

public class YumiAdsManager
{
    private static YumiAdsManager instance;

    public static YumiAdsManager Instance
    {
        get { return instance ?? (instance = new YumiAdsManager()); }
    }

    /// <summary>Whether a rewarded video is loaded; a test may set it false.</summary>
    public bool CurrentVideoIsReady { get; set; } = true;

    public void PlayRewardedVideo(string placement, Action onRewarded)
    {
        Console.WriteLine("Ad: rewarded video " + placement);
        onRewarded();
    }

    public void ShowInterstitial()
    {
        Console.WriteLine("Ad: interstitial");
    }
}
