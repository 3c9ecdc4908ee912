/*
 * Forwards a click to the rating pop-up at most once per enable, and ignores clicks while a
 * promotion pop-up is open.
 */
using UnityEngine;

public class RatingBtn : MonoBehaviour {
	public RatingViewController ratingViewController;
	public RatingBtnType ratingBtnType;
	private bool _canClick;
	
	void OnEnable()
	{
		_canClick = true;
	}

	void OnClick()
	{
		if(PromotionViewController.IsPromotionPopUp()) 
		{
			return;
		}
		
		if(!_canClick) { return; }
		ratingViewController.clicked(ratingBtnType);
		_canClick = false;
	}
}
