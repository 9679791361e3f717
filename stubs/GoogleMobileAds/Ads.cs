// Stand-in for the mobile ads plug-in's API (GoogleMobileAds.Api); there is no ad service here. A load
// succeeds at once, an ad that shows prints a line, and the rewarded video pays its reward as if
// watched to the end.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            loaded = false;
            Console.WriteLine("Interstitial ad shows");
        }
    }

    public class RewardBasedVideoAd
    {
        bool loaded;

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            loaded = false;
            Console.WriteLine("Rewarded video ad shows");
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public void LoadAd(AdRequest request) { Console.WriteLine("Banner ad shows at the bottom"); }

        public void Destroy() { Console.WriteLine("Banner ad destroyed"); }
    }
}
