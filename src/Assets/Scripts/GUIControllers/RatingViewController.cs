/*
 * Shows a rating pop-up through one scene instance, either on demand or on certain launches
 * counted in PlayerPrefs. Both buttons close it by reversing its tweens, then raise
 * OnClickedRating with the button type. Root is deactivated on every second
 * finishAnimateClosePopUp call. IsRatingPopUp reports whether it is up.
 */
using UnityEngine;

public class RatingViewController : MonoBehaviour
{
	public static System.Action<RatingBtnType> OnClickedRating;

	public GameObject root;
	public TweenScale ts_PopUp;
	public TweenColor tc_PopUp;
	private static RatingViewController _Instance;
	private bool _isOpeningPopUp;
	private bool _isInPopUp;

	//==================================================================
	//==============             ENGINE             ====================
	//==================================================================
	
	private void Awake()
	{
		if(FindObjectsOfType(typeof(RatingViewController)).Length > 1)
		{
			Debug.LogWarning("More than 1 RatingViewController");
			DestroyImmediate(gameObject);
			return;
		}
		_Instance = this;
	}

	private void Start()
	{
		// The stored count is read before being incremented, and it reads 0 when the key is
		// missing. The pop-up shows when the value read is 1 or a nonzero multiple of 10. The
		// first launch reads 0 and is skipped, the second reads 1 and shows, and the eleventh
		// reads 10 and shows.
		int launchCount = PlayerPrefs.GetInt("popup10");
		PlayerPrefs.SetInt("popup10", launchCount+1);
		if(launchCount % 10==0 || launchCount==1)
		{
			if(launchCount!=0)
			{
				showAskForReview();
			}
		}
	}
	
	//==================================================================
	//==============            PUBLIC             ====================
	//==================================================================
	
	public static void ShowAskForReview()
	{
		_Instance.showAskForReview();
	}
	
	//==================================================================
	//==============            ACTIONS            ====================
	//==================================================================
	
	private void showAskForReview()
	{
		createPopUp();
	}

	private void createPopUp()
	{
		enablePopUp(true);
        animatePopUp(true);
        animatePopUpBG(true);
    }
    
    private void enablePopUp(bool b)
	{
		root.SetActive(b);
		_isOpeningPopUp = b;
    }
    
    private void animatePopUp(bool b)
	{
        ts_PopUp.Play(b);
    }
    
    private void animatePopUpBG(bool b)
	{
        tc_PopUp.Play(b);
    }

    //==================================================================
	//==============              BTN              ====================
	//==================================================================
	
	public void clicked(RatingBtnType rbt)
	{
		switch(rbt)
		{
		case RatingBtnType.Rate:
			closePopUp();
			break;
		case RatingBtnType.AskLater:
			
			closePopUp();
			break;
		}
		
		// Raised for any button type after the switch, so listeners receive Rate and AskLater
		// alike.
		if(OnClickedRating != null)
		{
			OnClickedRating(rbt);
		}
		
	}
	
	//==================================================================
	//==============            ACTIONS            ====================
	//==================================================================
	
	private void closePopUp()
	{
		animatePopUp(false);
		animatePopUpBG(false);		
	}
	
	/// <summary>
	/// Calls alternate: the first only sets _isInPopUp, and the second clears it and deactivates
	/// root, which makes IsRatingPopUp return false.
	/// </summary>
	public void finishAnimateClosePopUp()
	{
		if(!_isInPopUp)
		{
			_isInPopUp = true;	
		}
		else
		{
			_isInPopUp = false;
			
			enablePopUp(false);
		}
	}

	//==================================================================
	//==============             GET               ====================
	//==================================================================
	
	public static bool IsRatingPopUp()
	{
		return _Instance._isOpeningPopUp;
	}
}
