/// <summary>
/// Gives one AppConfig with the build's version, links, quit text, SKU prefix and platform, built
/// once in a static field.
/// </summary>
public enum Platform {
	iOS,
	Android_Google,
	Android_Amazon
}

public class AppConfig {
	public string version;
	public string reviewURL;
	public string privacyPolicyLink;
	public string quitAppConfirmText;
	public string productSKUPrefix;
	public Platform platform;
}

public static class AppConfigController {

	// the settings of the build that ships (Google Play)
	static readonly AppConfig _currentAppConfig = new AppConfig {
		version = "1.0.3",
		reviewURL = "https://play.google.com/store/apps/details?id=com.evdetor.coinpusher",
		privacyPolicyLink = "https://www.evdetor.com/privacy-policy",
		quitAppConfirmText = "Quit",
		productSKUPrefix = "com.evdetor.coinpusher.package",
		platform = Platform.Android_Google
	};

	/// <summary>
	/// Every call returns the same instance, so a field changed on it is seen by all callers.
	/// </summary>
	public static AppConfig GetCurrentAppConfig () {
		return _currentAppConfig;
	}
}
