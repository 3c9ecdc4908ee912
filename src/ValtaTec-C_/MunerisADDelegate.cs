/*
 * Logs banner ad lifecycle events and keeps the latest loaded banner view in a property that other
 * code shows or hides.
 */
using Muneris;
using Muneris.BannerAd;
using UnityEngine;

public class MunerisADDelegate : IBannerAdCallback, IMunerisCallback {

	public MunerisADDelegate() {
	}

    public BannerAdView BannerAdView { get; set; }
	
	public void OnBannerAdInit (BannerAdEvent bannerAdEvent){
		Debug.Log ("OnBannerAdInit!");
	}
	
	public void OnBannerAdLoad(BannerAdEvent bannerAdEvent, BannerAdResponse bannerAdResponse) {
		Debug.Log ("OnBannerAdLoad!");
        // Each load removes any held view, then stores the new one hidden until it is shown.
        if (BannerAdView != null) {
            BannerAdView.Remove();
        }
        BannerAdView = bannerAdResponse.BannerAdView;
        BannerAdView.Hide();
	} 
	
	public void OnBannerAdDismiss(BannerAdEvent bannerAdEvent) {
		Debug.Log ("OnBannerAdDismiss!");
	} 
	
	public void OnBannerAdFail(BannerAdEvent bannerAdEvent, BannerAdException e) {
        Debug.Log("OnBannerAdFail!: " + e.Message);
    }
}
