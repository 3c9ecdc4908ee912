/*
 * Forwards clicks to the notice controller unless a rating or offline-regen popup is up.
 */
using UnityEngine;

public class NoticePopUpBtn : MonoBehaviour {

	public NoticePopUpController noticePopUpController ;
	public NoticePopUpButtonType noticePopUpButtonType ;

	private bool _canClick;

	/// <summary>
	/// Re-enables clicking each time the object is activated.
	/// </summary>
	private void OnEnable(){
		_canClick = true;
	}

	private void OnClick(){
		if (RatingViewController.IsRatingPopUp ()) {
			return;
		}
		if (OfflineRegenViewController.IsOfflineRegenPopUp ()) {
			return;
		}
		if (!_canClick) {
			return;
		}
		noticePopUpController.clicked (noticePopUpButtonType);
	}
}
