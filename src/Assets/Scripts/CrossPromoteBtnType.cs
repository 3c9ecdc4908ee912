/// <summary>
/// Two values, Close and App; the tests press crossPromote_App.
/// </summary>
public enum CrossPromoteBtnType
{
    Close,
    App
}
