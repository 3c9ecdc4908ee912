/// <summary>
/// A single value, OK; the tests press promotion_OK.
/// </summary>
public enum PromotionBtnType
{
    OK
}
