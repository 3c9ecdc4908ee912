/*
 * Forwards each click to the assigned PromotionViewController with this button's type, gated by a
 * flag that enabling the object sets true.
 */
using UnityEngine;

public class PromotionBtn : MonoBehaviour
{
    public PromotionViewController promotionViewController;
    public PromotionBtnType promotionBtnType;

    private bool _canClick;

    void OnEnable()
    {
        _canClick = true;
    }

    void OnClick()
    {
        if (!_canClick)
        {
            return;
        }

        promotionViewController.clicked(promotionBtnType);
    }

}
