/*
 * Shows queued notices one at a time in a single popup. ShowNoticePopUp appends to _noticeList and
 * displays the head. Closing removes the head and plays the close animation;
 * finishAnimateClosePopUp then shows the next entry, or hides the popup and raises OnNoticeClose.
 * While an offline-regen popup is open nothing is shown, and that dialog's close event retries. A
 * bottom banner ad is shown with the popup and hidden on close.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NoticePopUpInfo {
	public string title;
	public string desc;

	public NoticePopUpInfo(string title, string desc){
		this.title = title;
		this.desc = desc;
	}
}

public class NoticePopUpController : MonoBehaviour {

	public static Action OnNoticeClose;

	public GameObject root;
	public TweenScale ts_PopUp ;
	public TweenColor tc_PopUp ;
	public UILabel uiL_Title;
	public UILabel uiL_Desc;
	public GameObject uiFreeButton;

    public List<NoticePopUpInfo> _noticeList = new List<NoticePopUpInfo>();

	private bool _isOpeningPopUp;

	private static NoticePopUpController _Instance;

	/// <summary>
	/// Keeps a single instance: a duplicate destroys itself before taking over _Instance or
	/// subscribing.
	/// </summary>
	void Awake(){
		if (FindObjectsOfType (typeof(NoticePopUpController)).Length > 1) {
			Debug.LogWarning("More than 1 NoticePopUpController");
			DestroyImmediate(gameObject);
			return;
		}
		_Instance = this;
		addListener ();
	}

	private void addListener(){
		OfflineRegenViewController.OnOfflineRegenDialogClose +=onOfflineRegenDialogClose;
	}
	
	private void removeListener(){
		OfflineRegenViewController.OnOfflineRegenDialogClose -= onOfflineRegenDialogClose;
	}
	
	private void OnDestroy(){
		removeListener ();
	}
	
	private void onOfflineRegenDialogClose(){
		createNoticePopUp ();
	}

	/// <summary>
	/// Requires an instance to have run Awake; otherwise _Instance is null.
	/// </summary>
	public static void ShowNoticePopUp(NoticePopUpInfo npui, bool showFreeButton = false){
		_Instance.showNoticePopUp (npui, showFreeButton);
	}

	private void showNoticePopUp(NoticePopUpInfo npui, bool showFreeButton = false){
		_noticeList.Add (npui);
		// The free-button flag is applied at enqueue time, so it follows the latest call, not the
		// notice being displayed.
		uiFreeButton.SetActive (showFreeButton);
		createNoticePopUp ();
	}

	private void createNoticePopUp(){
		if (OfflineRegenViewController.IsOfflineRegenPopUp ()) {
			return;
		}
		if (_noticeList.Count < 1) {
			return;
		}

		updatePopUpInfo ();
		enablePopUp (true);
		animatePopUp (true);
		animatePopUpBG (true);
	}

	private void enablePopUp(bool b){
		if (b) MunerisCallBacks.Instance.ShowBottomMunerisBannerAd ();
		root.SetActive (b);
		_isOpeningPopUp = b;
	}
	private void animatePopUp(bool b){
		ts_PopUp.Play (b);
	}
	private void animatePopUpBG(bool b){
		tc_PopUp.Play (b);
	}
	/// <summary>
	/// Always shows the head of the queue; createNoticePopUp has already checked that the queue is
	/// not empty.
	/// </summary>
	private void updatePopUpInfo(){
		uiL_Title.text = _noticeList [0].title;
		uiL_Desc.text = _noticeList [0].desc;
	}

	public void clicked(NoticePopUpButtonType npubt){
		switch (npubt) {
			case NoticePopUpButtonType.Close : closePopUp();break;
		}
	}

	private void closePopUp(){
		MunerisCallBacks.Instance.HideBottomMunerisBannerAd ();
		if (_noticeList.Count > 0) {
			_noticeList.RemoveAt (0);
			animatePopUp (false);
			animatePopUpBG (false);
		}
	}

	public void finishAnimateClosePopUp(){
		if (_noticeList.Count > 0) {
			createNoticePopUp ();
		} else {
			enablePopUp (false);
			if(OnNoticeClose != null){
				OnNoticeClose();
			}
		}
	}

	public static bool IsNoticePopUp(){
		return _Instance._isOpeningPopUp;
	}
}
