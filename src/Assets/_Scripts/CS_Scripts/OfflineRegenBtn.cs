using UnityEngine;

public class OfflineRegenBtn : MonoBehaviour 
{	
	public OfflineRegenViewController offlineRegenViewController;
	public OfflineRegenBtnType offlineRegenBtnType;

	private bool _canClick = false;
	
	void OnEnable()
	{
		_canClick = true;
	}
	
	void OnClick()
	{
		// Clicks are ignored while the rating popup is up, so this popup cannot be closed from
		// underneath it.
		if (RatingViewController.IsRatingPopUp())
		{//return if in rating / share and earn / redeem code popup
			return;
		}
		
		if (!_canClick)
			return;
		
		offlineRegenViewController.clicked(offlineRegenBtnType);
	}
}
