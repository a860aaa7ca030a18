// Stand-in for the ad network: ads are written to the console, and every video ad plays to the end.
using System;

public enum AdStatus { Completed, Skipped }

public static class AdController {
	public static Action<AdStatus, string> videoAdListener;

	public static void ShowInterstitial() => Console.WriteLine("ad: interstitial shown");

	public static void ShowVideoAd()
	{
		Console.WriteLine("ad: video ad shown");
		videoAdListener(AdStatus.Completed, "");
	}
}
