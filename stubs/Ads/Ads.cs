// Stand-ins for the ad SDKs (AdColony, Unity Ads, Chartboost, Tappx): each call prints what was asked and does
// nothing else; no ad is ever ready.
using System;

public class AdColony
{
	public static void Configure(string version, string appId, params string[] zoneIds) { Console.WriteLine("[ads] AdColony.Configure " + appId); }
	public static void ShowVideoAd() { Console.WriteLine("[ads] AdColony.ShowVideoAd"); }
}

public class TappxManagerUnity
{
	public static TappxManagerUnity instance = new TappxManagerUnity();
	public void interstitialShow() { Console.WriteLine("[ads] Tappx.interstitialShow"); }
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static CBLocation Default = new CBLocation();
	}

	public class Chartboost
	{
		public static void showInterstitial(CBLocation location) { Console.WriteLine("[ads] Chartboost.showInterstitial"); }
	}
}

namespace UnityEngine.Advertisements
{
	public class ShowOptions { }

	public static class Advertisement
	{
		public static void Initialize(string gameId, bool testMode) { Console.WriteLine("[ads] Advertisement.Initialize " + gameId); }
		public static bool IsReady(string zone) { return false; }
		public static void Show(string zone, ShowOptions options = null) { Console.WriteLine("[ads] Advertisement.Show " + zone); }
	}
}

namespace UnityEngine.Advertisements.Optional
{
	// The game imports this namespace; its one class is compiled only for Unity 5.
	public static class Placeholder { }
}
