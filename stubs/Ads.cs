// Stand-ins for the ad SDKs (Google Mobile Ads, Chartboost, Unity Ads). No ad service is reached:
// each call that loads or shows an ad prints one line saying what was asked.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		internal bool childDirected;

		public class Builder
		{
			readonly AdRequest request = new AdRequest();

			public Builder TagForChildDirectedTreatment(bool childDirected)
			{
				request.childDirected = childDirected;
				return this;
			}

			public AdRequest Build() => request;
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request) => Debug.Log("AdMob banner " + adUnitId + " load at " + position + (request.childDirected ? " (child-directed)" : ""));
		public void Show() => Debug.Log("AdMob banner show");
		public void Hide() => Debug.Log("AdMob banner hide");
	}

	public class InterstitialAd
	{
		readonly string adUnitId;

		public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd(AdRequest request) => Debug.Log("AdMob interstitial " + adUnitId + " load" + (request.childDirected ? " (child-directed)" : ""));
		public void Show() => Debug.Log("AdMob interstitial " + adUnitId + " show");
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location) => Debug.Log("Chartboost interstitial cache");
		public static void showInterstitial(CBLocation location) => Debug.Log("Chartboost interstitial show");
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;
		public static bool isSupported => true;

		public static void Initialize(string appId)
		{
			initialized = true;
			Debug.Log("Unity Ads initialize " + appId);
		}

		/// <summary>
		/// Ready as soon as Initialize has run, and isSupported is fixed at true. In the real Unity
		/// Ads, support depends on the platform and readiness on an ad having loaded.
		/// </summary>
		public static bool IsReady() => initialized;
		public static void Show() => Debug.Log("Unity Ads show");
	}
}
