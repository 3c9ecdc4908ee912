using UnityEngine;


public class LocalizationManager : MonoBehaviour {
	
	public static SystemLanguage CurrentPlatformLanguage;    // set to current platform language
	
	private static LocalizationManager _Instance;
	
	void Awake()
	{
		// The count includes this object. Any extra copy destroys itself, leaving _Instance on the
		// first one.
		if( FindObjectsOfType(typeof(LocalizationManager)).Length > 1 )
		{
			Debug.LogWarning( "More than 1 LocalizationManager" );
			DestroyImmediate( gameObject );
			return;
		}
		_Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		languageChecking();
	}
	
	void languageChecking()
	{
		// check the current platform
		CurrentPlatformLanguage = Application.systemLanguage;
		// need to check the prefs
		string language = PlayerPrefs.GetString("PlayerLanguage", string.Empty);
		
		// A saved choice wins over the system language. The first launch maps the system language
		// and stores it, so later launches use the pref.
		if(language == string.Empty)
		{
			// if the prefs is empty, we need to follow the phone’s language
			updateLanguage();
		}else{
			SwitchLanguage(language);
		}
	}
	
	void updateLanguage()
	{
		string language = "English";
		
		// need to check game support which language
		switch(CurrentPlatformLanguage.ToString())
		{
		case "English":
			language = "English";	break;
		case "Japanese":
			language = "Japanese";	break;
		case "Korean":
			language = "Korean";	break;
		// Italian through French fall through and keep the English default.
		case "Italian":
			break;
		case "Spanish":
			break;
		case "German":
			break;
		case "Portuguese":
			break;
		case "French":
			break;
		case "Chinese":
			language = "Chinese";	break;
		default:
			// the phone’s language don’t need, need default language
			language = "English";	break;
		}

		SwitchLanguage(language);
	}
	
	// need reset all game UI’s Text
	public static void SwitchLanguage(string toLanguage)
	{
		// The pref is written even when the language is unchanged, so it always holds the last
		// request.
		PlayerPrefs.SetString("PlayerLanguage", toLanguage);
		
		if (toLanguage != Localization.instance.currentLanguage)
		{
			Debug.Log("change language to " + toLanguage);
			Localization.instance.currentLanguage = toLanguage;
		}else{
			Debug.Log("no need change language");
		};
	}
}
