// Stand-ins for the ad, analytics and review-prompt plug-ins (AdMob, Chartboost, Flurry, Etcetera).
// Each call is printed; no ad is ever shown. Chartboost has no interstitial to show, so it reports
// a failed load.
using System;

public enum AdMobAndroidAd { phone320x50, smartBanner }
public enum AdMobAdPlacement { BottomCenter, BottomRight }
public enum FlurryAdPlacement { FullScreen }

public static class AdMobAndroid
{
	public static void init(string publisherId) { Console.WriteLine("ads: AdMob init"); }
	/// <summary>
	/// Only prints the type and placement; the real plug-in puts a banner on screen there.
	/// </summary>
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { Console.WriteLine("ads: AdMob banner " + type + " at " + placement); }
	public static void hideBanner(bool hide) { Console.WriteLine("ads: AdMob hideBanner " + hide); }
	public static void refreshAd() { Console.WriteLine("ads: AdMob refreshAd"); }
}

public static class ChartBoostAndroidManager
{
	public static event Action<string> didFailToLoadInterstitialEvent;
	internal static void RaiseFailed(string location) { if (didFailToLoadInterstitialEvent != null) didFailToLoadInterstitialEvent(location); }
}

public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature) { Console.WriteLine("ads: Chartboost init"); }
	public static void onStart() { Console.WriteLine("ads: Chartboost onStart"); }
	/// <summary>
	/// Only prints, so nothing is ever cached, where the real plug-in loads an interstitial for a
	/// later show.
	/// </summary>
	public static void cacheInterstitial(string location) { Console.WriteLine("ads: Chartboost cacheInterstitial"); }
	/// <summary>
	/// Never shows anything: it raises the failed-load event at once, inside this call, with the
	/// same location.
	/// </summary>
	public static void showInterstitial(string location)
	{
		Console.WriteLine("ads: Chartboost showInterstitial: none loaded");
		ChartBoostAndroidManager.RaiseFailed(location);
	}
}

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds) { Console.WriteLine("analytics: Flurry session start"); }
	public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement placement) { Console.WriteLine("ads: Flurry fetch " + adSpace); }
	/// <summary>
	/// The timeout is ignored and no ad is displayed, unlike the real plug-in.
	/// </summary>
	public static void displayAd(string adSpace, FlurryAdPlacement placement, long timeout) { Console.WriteLine("ads: Flurry display " + adSpace + ": nothing to show"); }
	/// <summary>
	/// Events only reach the console, not the Flurry service.
	/// </summary>
	public static void logEvent(string eventName) { Console.WriteLine("analytics: Flurry event " + eventName); }
	public static void onEndSession() { Console.WriteLine("analytics: Flurry session end"); }
}

public static class EtceteraAndroid
{
	/// <summary>
	/// Prints on every call, ignoring the launch and hour thresholds and the test flag that the
	/// real plug-in uses to decide when to prompt.
	/// </summary>
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isTest)
	{
		Console.WriteLine("review prompt: " + title + " " + message);
	}
}
