using UnityEngine;
using System;

public class OfflineRegenViewController : MonoBehaviour
{
	#region Delegates and Events
	public static System.Action OnOfflineRegenDialogClose;
	#endregion
	
	#region Exposed Variables
    public GameObject root;
	
    public TweenScale ts_PopUp;
    public TweenColor tc_PopUp;

    public UILabel uiL_RegenNum;
    public UILabel uiLabel_playingGen;
    public UILabel uiLabel_offlineGen;
    public UILabel uiLabel_regenLimit;
    #endregion
    
    #region Variables
    private static OfflineRegenViewController _Instance;
    
    private bool _isOpeningPopUp;
    private bool _isInPopUp;
    #endregion
    
	#region Handle Scene Load
	void Awake () 
	{
        // The count includes this object, so more than one means another copy already exists; the
        // newcomer destroys itself and the first copy stays as _Instance.
        if (FindObjectsOfType(typeof(OfflineRegenViewController)).Length > 1)
        {
            Debug.LogWarning("More than 1 OfflineRegenViewController");
            DestroyImmediate(gameObject);
            return;
        }
        
        _Instance = this;
	}

    /// <summary>
    /// Shows OfflineRegen PopUp
    /// </summary>
    public static void ShowOfflineRegenPopUp(int numOfRegen)
    {
        // Static entry points go through _Instance, so calling them before any Awake has run
        // throws a NullReferenceException.
        _Instance.showOfflineRegenPopUp(numOfRegen);
    }
    
    /// <summary>
    /// Creates the OfflineRegen pop up view.
    /// </summary>
    private void showOfflineRegenPopUp(int numOfRegen)
    {
        createOfflineRegenPopUp(numOfRegen);
    }

    /// <summary>
    /// Fills in, enables and animates in the popup
    /// </summary>
    private void createOfflineRegenPopUp(int numOfRegen)
    {
        // Labels are filled before the root is activated and tweened in, so the popup never shows
        // stale numbers.
        updatePopUpInfo(numOfRegen);
        enablePopUp(true);
        animatePopUp(true);
        animatePopUpBG(true);
    }
	
	/// <summary>
    /// Sets the active state of the root node.
    /// </summary>
    private void enablePopUp(bool b)
    {
        if (b) MunerisCallBacks.Instance.ShowBottomMunerisBannerAd();
		
        root.SetActive(b);
        // The flag stays true during the out animation and clears only when both out tweens have
        // reported finishing.
        _isOpeningPopUp = b;
    }

    /// <summary>
	///  Animate in / out popup
	/// </summary>
    private void animatePopUp(bool b)
    {
        ts_PopUp.Play(b);
    }
	
	/// <summary>
	/// Animate in / out popup bg
	/// </summary>
	private void animatePopUpBG(bool b)
	{
		tc_PopUp.Play(b);
	}

    /// <summary>
    /// Update the popupview label
    /// </summary>
    private void updatePopUpInfo(int numOfRegen)
    {
        Localization lc = Localization.instance;
		
		uiL_RegenNum.text = numOfRegen.ToString();

		// Float division keeps fractions: 90 offline seconds show as 1.5 minutes, or 0.75 with the
		// reduced regen time bought.
		uiLabel_offlineGen.text = lc.Get("While Offline") + ": "
			+ (GameController.SharedInstance.haveBoughtReduceCoinRegenTime() ? (GameController.SharedInstance.coinsRegenerationSeconds_offline / 2f / 60f).ToString() : ((GameController.SharedInstance.coinsRegenerationSeconds_offline / 60f).ToString())) + " "
			+ lc.Get("Minutes");
		
		uiLabel_playingGen.text = lc.Get("While Playing") + ": "
			+ (GameController.SharedInstance.haveBoughtReduceCoinRegenTime() ? (GameController.SharedInstance.coinRegenerationSeconds / 2f).ToString() : (GameController.SharedInstance.coinRegenerationSeconds.ToString())) + " "
			+ lc.Get("Seconds");

		uiLabel_regenLimit.text = lc.Get("Regen Limit") + ": " + GameController.SharedInstance.coinsMax.ToString() + " " + lc.Get("Coins");
    }

    public void clicked(OfflineRegenBtnType orbt)
    {
        switch (orbt)
        {
            case OfflineRegenBtnType.CLOSE:
                closePopUp();
                break;
        }
    }
	#endregion
    
    
    #region PopUp Close Handling
	/// <summary>
    /// Closes the OfflineRegen popup
    /// </summary>
    public static void CloseOfflineRegenPopUp()
    {
        _Instance.closePopUp();
    }

    /// <summary>
    /// Hides the banner ad and animates out the popup
    /// </summary>
    private void closePopUp()
    {
        MunerisCallBacks.Instance.HideBottomMunerisBannerAd();
        animatePopUp(false);
        animatePopUpBG(false);
    }

    /// <summary>
    /// Callback after the out animations; once both have finished, disables the view and raises the close event
    /// </summary>
    public void finishAnimateClosePopUp()
    {
        // Expects exactly two calls per close, one per out tween. The first only sets the flag;
        // the second hides the root and raises the close event.
        if (!_isInPopUp)
		{
            _isInPopUp = true;
		}
        else
        {
            _isInPopUp = false;
            enablePopUp(false);
            if (OnOfflineRegenDialogClose != null)
                OnOfflineRegenDialogClose();
        }
    }
    #endregion

    #region Get/Set
    public static bool IsOfflineRegenPopUp()
    {
        return _Instance._isOpeningPopUp;
    }
    #endregion
}
