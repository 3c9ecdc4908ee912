/// <summary>
/// Yes and No; the tests press quit_Yes and quit_No.
/// </summary>
public enum QuitGameDialogBtnType {
	Yes,
	No
}
