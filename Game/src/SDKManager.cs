using PromotSystem;
using UnityEngine;

/// <summary>
/// The game's access to the store billing and the ad network, with the promotion SDK's house ad as
/// the interstitial when the network has none. Ads closed for good (removed ads) stay closed.
/// </summary>
public class SDKManager
{
    public enum InterstitialAdsType
    {
        InterstitialAd,
    }

    private static SDKManager instance;
    private const string closeAdMobInterstitialKey = "CloseAdMobeInterstitial";
    private const string closeAdMobBannerKey = "CloseAdMobeBanner";
    private const string closeHouseAdKey = "CloseHouseAd";
    private const string hasPaidKey = "HasPaidPurchase";

    public static SDKManager Instance()
    {
        if (instance == null)
        {
            instance = new SDKManager();
        }
        return instance;
    }

    /// <summary>
    /// Buys the product; the component's BuySucceeded runs once it is paid. The first paid
    /// purchase ever also grants the first-purchase reward.
    /// </summary>
    public void BillItem(SDKComponent component, string purchaseId)
    {
        StoreBilling.Purchase(purchaseId, paid =>
        {
            if (!paid)
            {
                return;
            }
            if (component != null)
            {
                component.BuySucceeded();
            }
            if (PlayerPrefs.GetInt(hasPaidKey, 0) == 0)
            {
                PlayerPrefs.SetInt(hasPaidKey, 1);
                ClaimPanelController.Get().SetFirstPurchaseShow();
            }
        });
    }

    public bool IsRewardAdReady()
    {
        return AdNetwork.IsRewardedReady();
    }

    /// <summary>
    /// Shows a rewarded ad; the component's OnRewardAdCompleted runs when it was watched to the end.
    /// </summary>
    public void WatchRewardAd(SDKComponent component)
    {
        AdNetwork.ShowRewarded(completed =>
        {
            if (completed && component != null)
            {
                component.OnRewardAdCompleted();
            }
        });
    }

    /// <summary>
    /// The network's interstitial when it has one, else the promotion SDK's house ad; each only
    /// while it is not closed for good.
    /// </summary>
    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (type == InterstitialAdsType.InterstitialAd && !IsClosed(closeAdMobInterstitialKey) && AdNetwork.IsInterstitialReady())
        {
            AdNetwork.ShowInterstitial();
            return;
        }
        if (!IsClosed(closeHouseAdKey) && PromotSystemManagers.Instance() != null)
        {
            PromotSystemManagers.Instance().ShowInterstitialAds();
        }
    }

    /// <summary>
    /// True once the ads are closed for good (removed).
    /// </summary>
    public bool HasClosedAds()
    {
        return IsClosed(closeAdMobInterstitialKey);
    }

    public void CloseAdMobInterstitialAllTheTime()
    {
        PlayerPrefs.SetInt(closeAdMobInterstitialKey, 1);
    }

    public void CloseAdMobBannerAllTheTime()
    {
        PlayerPrefs.SetInt(closeAdMobBannerKey, 1);
    }

    public void CloseHouseAdAllTheTime()
    {
        PlayerPrefs.SetInt(closeHouseAdKey, 1);
    }

    /// <summary>
    /// Tells every SDK component in the scene to refresh its state.
    /// </summary>
    public void FreashSDKComponents()
    {
        foreach (WatchAdWitchTwoStates_FlyReward button in Object.FindObjectsOfType<WatchAdWitchTwoStates_FlyReward>())
        {
            button.CheckVidwoAdPreloadState();
        }
    }

    private static bool IsClosed(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }
}
