/*
 * On click, switches to its language and then notifies any OnSwitchLanguage listeners.
 */
using UnityEngine;

public class LocalizationBtn : MonoBehaviour {
	
	public static System.Action OnSwitchLanguage;
	public string language;
	
	void OnClick()
	{
		LocalizationManager.SwitchLanguage(language);
		
		if(OnSwitchLanguage != null)
			OnSwitchLanguage();
	}
}
