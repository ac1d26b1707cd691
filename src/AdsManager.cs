/*
 * Shows Android banner and interstitial ads from AdMob, with AdBuddiz as a fallback, through a
 * single persistent instance. Start initialises AdBuddiz and turns on whichever networks the
 * inspector flags select. EnableAds and DisableAds switch the master adsEnabled flag together with
 * both networks. Once adsEnabled is set, Update requests one interstitial. On each scene load the
 * interstitial is shown if ready and the request flag is cleared so another is requested;
 * otherwise an AdBuddiz ad is shown.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour {
	public static AdsManager Instance {
		get;
		set;
	}

	/// <summary>
	/// Starts false, so no interstitial is requested or shown until EnableAds is called, even if
	/// Start has already created a banner.
	/// </summary>
	private bool adsEnabled;
	public bool AdsEnabled {
		get {
			return adsEnabled;
		}
	}

	public void EnableAds() {
		EnableAdbuddiz ();
		EnableAdMob ();
		adsEnabled = true;
	}

	public void DisableAds() {
		DisableAdbuddiz ();
		DisableAdMob ();
		adsEnabled = false;
	}

	public bool useAdBuddiz;
	public bool useAdMob;
	private bool adBuddizEnabled;
	private bool adMobEnabled;
	
	void EnableAdbuddiz() {
		if (useAdBuddiz) {
            adBuddizEnabled = true;
		}
	}

	void DisableAdbuddiz() {
		adBuddizEnabled = false;
	}

	void EnableAdMob() {
		if (useAdMob) {
            AdMobAndroid.createBanner(BottomSmartBannerID, AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
			adMobEnabled = true;
		}
	}

	void DisableAdMob() {
        // Destroys the banner whether or not useAdMob is set.
        AdMobAndroid.destroyBanner();
		adMobEnabled = false;
	}

	[SerializeField]
	private string bottomSmartBannerID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public string BottomSmartBannerID {
		get {
			return bottomSmartBannerID;
		}
		set {
			bottomSmartBannerID = value;
		}
	}

	[SerializeField]
	private string interstitialBannerID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public string InterstitialBannerID {
		get {
			return interstitialBannerID;
		}
		set {
			interstitialBannerID = value;
		}
	}

	void Awake() {
		if (Instance == null) {
			DontDestroyOnLoad(gameObject);
			Instance = this;
            if (Application.isEditor) {
                enabled = false;
            }
		}
		else {
			// Removes only this duplicate component, not its game object, so the first instance
			// stays the singleton.
			Destroy(this);
            enabled = false;
		}
	}

    // Use this for initialization
	void Start() {
        AdBuddizBinding.init();
		if(useAdBuddiz) {
			EnableAdbuddiz();
		}
		if(useAdMob) {
			EnableAdMob();
		}
	}

	bool interstitialRequested;
    // Update is called once per frame  
    void Update() {
		if (adsEnabled && useAdMob && !interstitialRequested) {
            AdMobAndroid.requestInterstital(InterstitialBannerID);
			interstitialRequested = true;
		}
    }

    void OnGUI() {
		if (Debug.isDebugBuild) {
			GUILayout.Label(interstitialRequested.ToString());
			GUILayout.Label(AdMobAndroid.isInterstitalReady().ToString());
		}
    }

	void OnLevelWasLoaded () {
		if (adsEnabled) {
			if(AdMobAndroid.isInterstitalReady()) {
				AdMobAndroid.displayInterstital();
				interstitialRequested = false;
			}
			else if(useAdBuddiz) {
                AdBuddizBinding.showAd();
			}
		}
	}
}
