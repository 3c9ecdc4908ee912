/*
 * Queues promotion pop-ups and shows them one at a time through a single scene instance.
 * ShowPromotionPopUp appends to _promotionList and opens the front entry unless one is already
 * open. Opening writes that entry into shopButtonController, activates root, shows the bottom
 * banner ad and plays the scale tween. Closing hides the ad and reverses the tween. Every second
 * finishAnimateClosePopUp call drops the front entry, deactivates root and opens the next queued
 * one. IsPromotionPopUp reports true from activation until that teardown.
 */
using UnityEngine;
using System.Collections.Generic;

public class PromotionViewController : MonoBehaviour
{
	public GameObject root;
	public TweenScale ts_PopUp;
	public TweenColor tc_PopUp;
	public ShopButtonController shopButtonController;
	private static PromotionViewController _Instance;
	private bool _isOpeningPopUp;
	private bool _isInPopUp;
	private List<ShopButtonController.enShopButtonFunction> _promotionList = new List<ShopButtonController.enShopButtonFunction>();
	//==================================================================
	//==============             ENGINE             ====================
	//==================================================================
	
	private void Awake()
	{
		// Keeps only the first instance: a later duplicate destroys its own GameObject before it
		// can overwrite _Instance, which every static entry point dereferences.
		if(FindObjectsOfType(typeof(PromotionViewController)).Length > 1)
		{
			Debug.LogWarning("More than 1 PromotionViewController");
			DestroyImmediate(gameObject);
			return;
		}
		_Instance = this;
	}
	
	//==================================================================
	//==============            PUBLIC             ====================
	//==================================================================
	
	public static void ShowPromotionPopUp(ShopButtonController.enShopButtonFunction sb)
	{
		_Instance.showPromotionPopUp(sb);
	}
	
	private void showPromotionPopUp(ShopButtonController.enShopButtonFunction sb)
	{
		_promotionList.Add(sb);
		createPromotionPopUp();
	}
	//==================================================================
	//==============            ACTIONS            ====================
	//==================================================================
	
	private void createPromotionPopUp()
	{
		if(_promotionList.Count < 1)
		{
			return;
		}
		
		// Only the front entry is ever displayed, and while one is open new entries just wait in
		// the list. For example, adding A then B shows A, and B opens only after A's teardown.
		if(_isOpeningPopUp)
		{
			return;
		}
		
		updatePopUpInfo();
		enablePopUp(true);
        animatePopUp(true);
        animatePopUpBG(true);
    }
    
    private void enablePopUp(bool b)
	{
		if(b) MunerisCallBacks.Instance.ShowBottomMunerisBannerAd();
		root.SetActive(b);
		_isOpeningPopUp = b;
    }
    
    private void animatePopUp(bool b)
	{
        ts_PopUp.Play(b);
    }
    
    private void animatePopUpBG(bool b)
	{
    }

    private void updatePopUpInfo()
	{
		shopButtonController.buttonFunction = _promotionList[0];
		
		shopButtonController.gameStateChange();
	}
	
	//==================================================================
	//==============              BTN              ====================
	//==================================================================
	
	public void clicked(PromotionBtnType pbt)
	{
		switch(pbt)
		{
		case PromotionBtnType.OK:
			closePopUp();
			break;
		}
	}
	
	//==================================================================
	//==============            ACTIONS            ====================
	//==================================================================
	
    public static void ClosePromotionPage()
	{
		_Instance.closePopUp();
	}
    
    private void closePopUp()
	{
		MunerisCallBacks.Instance.HideBottomMunerisBannerAd();
		animatePopUp(false);
		animatePopUpBG(false);		
	}
	
	/// <summary>
	/// Calls alternate: the first only sets _isInPopUp, and the second tears down. The front entry
	/// is removed before checkPromotion so it is not shown again. enablePopUp(false) must clear
	/// _isOpeningPopUp first, or createPromotionPopUp would return without opening the next entry.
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
			if(_promotionList.Count > 0)
			{
				_promotionList.RemoveAt(0);
			}
			
			enablePopUp(false);
			
			checkPromotion();
		}
	}
	
	private void checkPromotion()
	{
		if(_promotionList.Count < 1)
		{
			return;
		}
		
		createPromotionPopUp();
	}
	
	//==================================================================
	//==============             GET               ====================
	//==================================================================
	
	public static bool IsPromotionPopUp()
	{
		return _Instance._isOpeningPopUp;
	}
}
