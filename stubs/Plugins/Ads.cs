// Stand-in for the ad SDKs (the game's AdsManager over Unity Ads, Heyzap and AdMob, and StartApp):
// no ad is loaded or shown. AdsManager keeps whether the banner would show and counts the
// full-screen ads asked for; StartApp has no ad on screen to close, so it never takes the back key.
public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();
    public bool BannerShown;
    public int FullScreenAds;

    public void ShowBannerAtTop() => BannerShown = true;
    public void HideBanner() => BannerShown = false;
    public void ShowInterstitial() => FullScreenAds++;
    public void ShowUnityAddAndHeyzapp() => FullScreenAds++;
    public void ShowHeyzappAmob() => FullScreenAds++;
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd() { }
        public static bool onBackPressed(string gameObjectName) => false;
    }
}

namespace UnityEngine.Advertisements { }
