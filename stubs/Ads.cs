// Stand-in for the two ad plug-ins (AdMob's Android binding and AdBuddiz): no ad service is
// reached; each call keeps its state and prints one line, so a run shows what a player would see.
// A requested interstitial is ready from the next frame on.
using UnityEngine;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid {
	public static bool bannerShown { get; private set; }
	static bool interstitialReady;

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement) {
		bannerShown = true;
		Debug.Log("AdMob: banner shown");
	}

	public static void destroyBanner() {
		bannerShown = false;
		Debug.Log("AdMob: banner hidden");
	}

	public static void requestInterstital(string adUnitId) {
		Debug.Log("AdMob: interstitial requested");
		Engine.Later(() => interstitialReady = true);
	}

	public static bool isInterstitalReady() { return interstitialReady; }

	public static void displayInterstital() {
		interstitialReady = false;
		Debug.Log("AdMob: interstitial shown");
	}

	internal static void Reset() { bannerShown = interstitialReady = false; }
}

public static class AdBuddizBinding {
	public static void init() { Debug.Log("AdBuddiz: initialized"); }
	public static void showAd() { Debug.Log("AdBuddiz: ad shown"); }
}
