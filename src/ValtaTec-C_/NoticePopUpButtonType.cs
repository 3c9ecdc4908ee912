/// <summary>
/// A single value, Close; the tests press notice_Close.
/// </summary>
public enum NoticePopUpButtonType {
	Close
}
