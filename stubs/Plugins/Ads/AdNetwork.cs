// Stand-in for the ad network that SDKManager talks to: no real ads. Rewarded and interstitial
// ads are filled (a shown ad completes at once) unless ADS_NO_FILL=1 says there is no fill.
using System;
using UnityEngine;

public static class AdNetwork
{
	public static bool HasFill { get { return Environment.GetEnvironmentVariable("ADS_NO_FILL") != "1"; } }
	public static bool IsRewardedReady() { return HasFill; }
	public static bool IsInterstitialReady() { return HasFill; }

	// Calls back whether the ad was watched to the end.
	public static void ShowRewarded(Action<bool> finished)
	{
		Debug.Log("[ads] rewarded ad " + (HasFill ? "shown" : "not available"));
		finished(HasFill);
	}

	public static void ShowInterstitial()
	{
		Debug.Log("[ads] interstitial " + (HasFill ? "shown" : "not available"));
	}
}
