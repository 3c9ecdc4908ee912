/*
 * Forwards clicks to crossPromoteViewController.clicked with this button's type while _canClick is
 * set, and every enable sets it true.
 */
using UnityEngine;

public class CrossPromoteBtn : MonoBehaviour
{
    public CrossPromoteViewController crossPromoteViewController;
    public CrossPromoteBtnType crossPromoteBtnType;

    private bool _canClick;

    void OnEnable()
    {
        _canClick = true;
    }


    void OnClick()
    {
        if(!_canClick) return;
        crossPromoteViewController.clicked(crossPromoteBtnType);
    }
}
