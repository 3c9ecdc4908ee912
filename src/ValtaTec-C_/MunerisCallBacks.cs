using UnityEngine;
using System.Collections;
using Muneris;
using Muneris.BannerAd;
using Muneris.Takeover;
using Muneris.VirtualStore;
using Muneris.NativeUIView;
using Muneris.AppEvent;

/// <summary>
/// Persistent hub that creates and registers the Muneris callbacks and limits how often the
/// main-menu takeover can appear.
/// </summary>
public class MunerisCallBacks : MonoBehaviour {

    private const string MainMenuTakeOverAdsTimerKey = "MainMenuTakeOverAdsTimer";
    private float _mainMenuTakeOverTimer;
    private bool _showNextMainMenuTakeOver;

    private static MunerisCallBacks _instance;
    public static MunerisCallBacks Instance {
        get {
            // Looked up lazily and cached; stays null if no MunerisCallBacks exists in the loaded
            // scenes.
            if (_instance == null) {
                _instance = FindObjectOfType<MunerisCallBacks>();
            }
            return _instance;
        }
    }

    public MunerisADDelegate ADDelegate;
    public MunerisMessageDelegate MessageDelegate;
    public MunerisOfferDelegate OfferDelegate;
    public MunerisTakeoverDelegate TakeoverDelegate;
    public MunerisProductMessageDelegate MunerisProductMessageDelegate;

    void Start() {
        // Kept across scene loads so the delegates and the takeover countdown coroutine keep
        // running.
        DontDestroyOnLoad(gameObject);
        MunerisGameObject munerisGO = FindObjectOfType<MunerisGameObject>();
        if (munerisGO != null) {
            DontDestroyOnLoad(munerisGO.gameObject);
        }

        ADDelegate = new MunerisADDelegate();
        MessageDelegate = new MunerisMessageDelegate();
        OfferDelegate = new MunerisOfferDelegate();
        TakeoverDelegate = new MunerisTakeoverDelegate();
        MunerisProductMessageDelegate = new MunerisProductMessageDelegate();

        _showNextMainMenuTakeOver =  false;
        // Resumes the saved countdown: a saved 120 means the main-menu takeover is allowed after
        // about 120 more seconds. A missing key or a saved negative value allows it at once or on
        // the next frame.
        _mainMenuTakeOverTimer = PlayerPrefs.GetFloat(MainMenuTakeOverAdsTimerKey); //counter will be 0 if the key does not exist
        StartCoroutine(CountMainMenuTakeOverTimer(_mainMenuTakeOverTimer));

        //Specify if you want to show builtin UI when taekovers and banner ads are paused.
        Takeovers.ShowBuiltinUI = true;

        //Set banner ad positions.
        //Register, there is no limit of banner ads you can create. Recommended Size is one of the available.
        BannerAds.RegisterBannerAd(BannerSize.Size728x90);
        // Each name registers its own slot, so these two are separate 320x50 banners.
        BannerAds.RegisterBannerAd("banner", BannerSize.Size320x50);
        BannerAds.RegisterBannerAd("banners", BannerSize.Size320x50);

        //Additionally, you can register multiple callbacks.
        Muneris.Muneris.AddCallback(ADDelegate);
        Muneris.Muneris.AddCallback(MessageDelegate);
        Muneris.Muneris.AddCallback(OfferDelegate);
        Muneris.Muneris.AddCallback(TakeoverDelegate);
        Muneris.Muneris.AddCallback(MunerisProductMessageDelegate);

        AppEvents.Report("banner");
    }

    // Offer API
    public bool HasVideoOffer() {
        // True only when a count is reported and it is at least 1; a null availability or a null
        // count gives false.
        return Takeovers.CheckAvailability("offers_video") != null
                                && Takeovers.CheckAvailability("offers_video").AvailableCount.HasValue
                                && Takeovers.CheckAvailability("offers_video").AvailableCount.Value >= 1;
    }

    // open the OfferWall interstitial
	public void ShowOfferWall()
	{
        AppEvents.Report("offers");
	}
	
	//Show the endpoint you want.
	public void ShowTakeOver()
	{
        AppEvents.Report("featured");
	}
	
	//Similar to featured takeover, but it only shows once per 10 min
	public void ShowMainMenuTakeOver()
	{
	    // Calls made during the countdown do nothing.
	    if (!_showNextMainMenuTakeOver) {
            return;
	    }
        
        // The flag is cleared before the 600-second (10-minute) countdown restarts, so repeat
        // calls inside that window show nothing.
        _showNextMainMenuTakeOver = false;
	    StartCoroutine(CountMainMenuTakeOverTimer(600f));
        AppEvents.Report("featured");
	}

    /// <summary>
    /// Counts down scaled frame time, so it stops while Time.timeScale is 0. The remaining time
    /// stays in the field so OnApplicationFocus can save it.
    /// </summary>
    IEnumerator CountMainMenuTakeOverTimer(float time) {
        _mainMenuTakeOverTimer = time;
        while (_mainMenuTakeOverTimer >= 0) {
            _mainMenuTakeOverTimer -= Time.deltaTime;
            yield return null;
        }
        _showNextMainMenuTakeOver = true;
    }
	
    /**
     * Checks if there is an offer video ad available.
     */
    public bool IsMunerisOfferAdAvailable() {
        TakeoverAvailability takeoverAvailability = Takeovers.CheckAvailability("offers_video");
        return takeoverAvailability != null && takeoverAvailability.AvailableCount != null && takeoverAvailability.AvailableCount.GetValueOrDefault() > 0;
    }

    /**
    * Show the Bottom Offer Video Ad. 
    * Please look at the BannerAd.html 
    */
    public void ShowBottomMunerisOfferAd() {
        AppEvents.Report("offers_video");
    }

    /**
    * Show the Banner Ad. 
    * Please look at the BannerAd.html 
    * Simple show, Hide
    */
    public void ShowBottomMunerisBannerAd() {    
        // Does nothing until a banner has loaded.
        if (ADDelegate == null || ADDelegate.BannerAdView == null) {
            return;
        }
        
        Instance.ADDelegate.BannerAdView.Show(UIPosition.BOTTOM_CENTER);
    }

    /**
    * Hide the Banner Ad. 
    * Please look at the BannerAd.html 
    * Simple show, Hide
    */
    public void HideBottomMunerisBannerAd() {
        // "banner" is reported even when no view has loaded yet.
        AppEvents.Report("banner");
        if (ADDelegate == null || ADDelegate.BannerAdView == null) {
            return;
        }
        
        Instance.ADDelegate.BannerAdView.Hide();
    }

    /// <summary>
    /// Saves the remaining countdown when focus is lost, so the 10-minute gap survives a restart.
    /// Once the countdown has finished, the saved value is negative.
    /// </summary>
    private void OnApplicationFocus(bool focusStatus) {
        if (!focusStatus) {
            PlayerPrefs.SetFloat(MainMenuTakeOverAdsTimerKey, _mainMenuTakeOverTimer);
            PlayerPrefs.Save();
        }
    }
}
