/*
 * Wraps the ad plug-in for the game in one instance that survives scene loads and holds the
 * current interstitial, banner and rewarded video. Each ad must be requested before it is shown,
 * and the Show methods do nothing while that ad has not loaded. When the plug-in reports a reward
 * for the video, the run continues through GameInitiatorScript.Instance.ContinueGame.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsScript : MonoBehaviour
{
    public static GoogleMobileAdsScript Instance { get; set; }

    public RewardBasedVideoAd RewardBasedVideo;

    private InterstitialAd interstitial;
    private BannerView bannerView;

    void Awake()
    {
        // Kept across scene loads like GameLogicScript, so the reward is paid once and a banner
        // shown before a restart can still be cleared.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            RewardBasedVideo = new RewardBasedVideoAd();
            // Watching the video to the end continues the run.
            RewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        }
        else
        {
            // A copy that arrives with a reloaded scene removes itself, which keeps the first
            // instance and its reward handler.
            Destroy(gameObject);
        }
    }

    public void RequestInterstitial()
    {
        // Each request replaces the previous interstitial object.
        interstitial = new InterstitialAd("interstitial");
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void RequestRewardedVideo()
    {
        RewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), "rewarded video");
    }

    public void ShowVideoAd()
    {
        if (RewardBasedVideo.IsLoaded())
        {
            RewardBasedVideo.Show();
        }
    }

    public void RequestBanner()
    {
        // The old banner is destroyed first, so a new request does not leave it showing.
        ClearAllBanners();
        bannerView = new BannerView("banner", AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public void ClearAllBanners()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
            bannerView = null;
        }
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        GameInitiatorScript.Instance.ContinueGame();
    }
}
