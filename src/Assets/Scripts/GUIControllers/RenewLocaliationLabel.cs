/*
 * Deactivates and reactivates this object whenever the language switches, so components that read
 * localized text in OnEnable pick up the new language. It subscribes in Awake and unsubscribes in
 * OnDestroy so the static event no longer holds it once destroyed.
 */
using UnityEngine;

public class RenewLocaliationLabel : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		addListener();
	}

	//==================================================================
	//==============             Function          =====================
	//==================================================================

	private void addListener()
	{
		LocalizationBtn.OnSwitchLanguage += onSwitchLanguage;

	}
	
	private void removeListener()
	{
		LocalizationBtn.OnSwitchLanguage -= onSwitchLanguage;

	}

	private void OnDestroy()
	{
		removeListener();
	}

	//==================================================================
	//==============             CallBack          =====================
	//==================================================================

	private void onSwitchLanguage()
	{
		gameObject.SetActive(false);
		gameObject.SetActive(true);		
	}


}
