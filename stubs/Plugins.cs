// Stand-ins for two plug-ins: Spine's SkeletonAnimation (Spine.Unity, a renderer: it only holds the
// animation's name) and Google Mobile Ads (GoogleMobileAds.Api, an ad service: no ad network; an ad is
// loaded once LoadAd is called, and Show only logs).
namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public string AnimationName;
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        string mAdUnitId;
        bool mIsLoaded;

        public InterstitialAd(string adUnitId)
        {
            mAdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => mIsLoaded = true;
        public bool IsLoaded() => mIsLoaded;

        public void Show()
        {
            if (mIsLoaded)
                UnityEngine.Debug.Log("interstitial " + mAdUnitId + " shown");
        }
    }
}
