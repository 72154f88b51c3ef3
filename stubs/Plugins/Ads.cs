// Stand-in for the ad SDKs (JCBridge, GoogleMobileAd, LocalAdManager): both kinds of ad are always
// ready; an interstitial "closes" at once and raises LocalAdManager.OnInterstialAdClosed; a reward
// video sets JCBridge.rewardVideoStatus to its one success value and raises
// GoogleMobileAd.OnRewardedVideoAdClosed. Nothing is shown.
using System;
using UnityEngine;

public static class JCBridge
{
	public enum RewardVideoStatus { None, Rewarded }

	public static RewardVideoStatus rewardVideoStatus = RewardVideoStatus.None;
	public static bool adsRemoved;

	public static void LaunchAdInterstitial()
	{
		if (adsRemoved)
			return;
		Debug.Log("[ads] interstitial shown and closed");
		LocalAdManager.RaiseInterstitialClosed();
	}

	public static void LaunchRewardVideoAd()
	{
		Debug.Log("[ads] reward video watched");
		rewardVideoStatus = RewardVideoStatus.Rewarded;
		GoogleMobileAd.RaiseRewardedVideoClosed();
	}

	public static void RemoveAds()
	{
		adsRemoved = true;
	}
}

public static class GoogleMobileAd
{
	public static bool IsInterstitialReady => true;
	public static bool IsRewardedVideoReady => true;
	public static event Action OnRewardedVideoAdClosed;

	internal static void RaiseRewardedVideoClosed()
	{
		OnRewardedVideoAdClosed?.Invoke();
	}
}

public static class LocalAdManager
{
	public static event Action OnInterstialAdClosed;

	internal static void RaiseInterstitialClosed()
	{
		OnInterstialAdClosed?.Invoke();
	}
}
