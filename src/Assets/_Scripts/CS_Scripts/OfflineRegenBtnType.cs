/// <summary>
/// A single value, CLOSE; the tests press offlineRegen_CLOSE.
/// </summary>
public enum OfflineRegenBtnType {
	CLOSE
}
