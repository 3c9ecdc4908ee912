/*
 * Manages a single pop-up that shows one promoted app fetched through M2Wrapper.
 * ShowCrossPromotePopUp opens the pop-up with a cycling loading animation, shows the bottom banner
 * through MunerisCallBacks and requests the banner texture. On success, the returned link and
 * picture replace the loading icons. A button click closes the pop-up, opening the link first for
 * the App button. Closing hides the banner and plays the tweens in reverse, and the root is
 * deactivated only on the second finishAnimateClosePopUp call.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrossPromoteViewController : MonoBehaviour
{
    public GameObject root;
    public TweenScale ts_PopUp;
    public TweenColor tc_PopUp;
    
    public List<TweenColor> tc_LoadingIcon;
    
    public UITexture uit_AppIcon;
    public GameObject go_LoadingIcon, go_Ad;

    private static CrossPromoteViewController _Instance;
    private bool _isOpeningPopUp;
    private bool _isInPopUp;

    /// <summary>
    /// Local scale given to the ad texture once it arrives.
    /// </summary>
    private Vector3 adSize = new Vector3(500f, 635f, 0f);

    private int currentLoadingIcon;
    /// <summary>
    /// Link from the last successful fetch; empty until one succeeds.
    /// </summary>
    private string appLink = string.Empty;
    
    
    void Awake ()
    {
        // Later copies destroy themselves in Awake, so _Instance stays on the first one the static
        // helpers use.
        if(FindObjectsOfType(typeof(CrossPromoteViewController)).Length > 1)
        {
            Debug.LogWarning("More than 1 CrossPromoteViewController");
            DestroyImmediate(gameObject);
            return;
        }
        
        _Instance = this;
    }

    void Start()
    {
        addListener();
    }

    void addListener()
    {
        M2Wrapper.OnADTextureFetchedSucceeded += onADTextureSucceeded;
        M2Wrapper.OnADTextureFetchedFailed += onADTextureFailed;
    }

    void removeListener()
    {
        M2Wrapper.OnADTextureFetchedSucceeded -= onADTextureSucceeded;
        M2Wrapper.OnADTextureFetchedFailed -= onADTextureFailed;
    }

    void OnDestroy()
    {
        removeListener();
    }

    void onADTextureSucceeded(string s, Texture2D pic)
    {
        appLink = s;
        enableLoading(false);
        enableAd(true);

        uit_AppIcon.material.mainTexture = (Texture)pic;

        uit_AppIcon.transform.localScale = adSize;
    }

    /// <summary>
    /// On failure nothing changes, and the loading animation keeps cycling until the pop-up is
    /// closed.
    /// </summary>
    void onADTextureFailed()
    {
    }

    public static void ShowCrossPromotePopUp()
    {
        _Instance.showCrossPromotePopUp();
    }

    void showCrossPromotePopUp()
    {
        createCrossPromotePopUp();
        M2Wrapper.GetAdvBannerTexture();
    }


    void createCrossPromotePopUp()
    {
        updatePopUpInfo();

        enablePopUp(true);
        enableLoading(true);
        enableAd(false);

        animatePopUp(true);
        animatePopUpBG(true);
    }

    void enableAd(bool b)
    {
        go_Ad.SetActive(b);
    }

    void enableLoading(bool b)
    {
        go_LoadingIcon.SetActive(b);
    }

    
    void enablePopUp(bool b)
    {
        // The banner is shown here on open, but it is hidden in closePopUp rather than when b is
        // false.
        if (b) MunerisCallBacks.Instance.ShowBottomMunerisBannerAd();
        root.SetActive(b);
        _isOpeningPopUp = b;
    }

    void animatePopUp(bool b)
    {
        ts_PopUp.Play(b);
    }

    void animatePopUpBG(bool b)
    {
        tc_PopUp.Play(b);
    }
    
    void updatePopUpInfo()
    {
        resetLoadingIcon();
        
        currentLoadingIcon = 0;
        playLoading();
    }

    //loopback
    void playLoading()
    {
        tc_LoadingIcon[currentLoadingIcon].Play(true);
    }

    /// <summary>
    /// Each call moves to the next loading icon; after the last one it resets them all and starts
    /// again, so with 3 icons the order is 0, 1, 2, reset, 0.
    /// </summary>
    void finishLoadingAnimation()
    {
        if(currentLoadingIcon == tc_LoadingIcon.Count - 1)
        {
            currentLoadingIcon = 0;
            resetLoadingIcon();
            playLoading();
        }
        else
        {
            currentLoadingIcon ++;
            playLoading();
        }

    }

    void resetLoadingIcon()
    {
        for(int i = 0; i < tc_LoadingIcon.Count; i ++)
        {
            // Resetting and disabling each tween lets it play again from its start.
            tc_LoadingIcon[i].Reset();
            tc_LoadingIcon[i].enabled = false;
        }
    }


    public void clicked(CrossPromoteBtnType cpbt)
    {
        switch(cpbt)
        {
            case CrossPromoteBtnType.Close:
                closePopUp();
                break;
            case CrossPromoteBtnType.App:
                Application.OpenURL(appLink);
                closePopUp();
                break;
        }
    }

    public static void ClosePopUp()
    {
        _Instance.closePopUp();
    }

    void closePopUp()
    {
        MunerisCallBacks.Instance.HideBottomMunerisBannerAd();
        animatePopUp(false);
        animatePopUpBG(false);
    }

    public void finishAnimateClosePopUp()
    {
        // Alternates on each call: a call while _isInPopUp is false only sets it, and the next
        // call clears it and hides the root, so calls must come in pairs.
        if(_isInPopUp)
        {
            _isInPopUp = false;
            enablePopUp(false);
        }
        else
        {
            _isInPopUp = true;
        }
    }

    public static bool IsCrossPromoting()
    {
        // True from the moment the pop-up opens until finishAnimateClosePopUp hides the root.
        return _Instance._isOpeningPopUp;
    }

}
