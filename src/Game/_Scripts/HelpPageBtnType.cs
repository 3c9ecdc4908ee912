/// <summary>
/// A single value, Close, whose value is 0.
/// </summary>
public enum HelpPageBtnType {
	Close
}
