/// <summary>
/// A single value, click; the tests press a button named tutorial_click.
/// </summary>
public enum TutorialBtnType {
	click
}
