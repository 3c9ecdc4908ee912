/*
 * Drives the single help page. Awake destroys any extra instance and stores the remaining one for
 * the static entry points. Opening shows the root and plays the scale, colour and transform tweens
 * forward. Closing plays them backward, and finishTweening then hides the root.
 */
using UnityEngine;

public class HelpPageController : MonoBehaviour {
	public GameObject root;
	
	public TweenScale ts_root;
	public TweenColor tc_root;
	public TweenTransform tt_root;
	
	
	bool _isShowing 	= false;
	bool _inHelpPage	= false;
	
	static HelpPageController _Instance;
	
	private void Awake() {
		if(FindObjectsOfType(typeof(HelpPageController)).Length > 1) {
			Debug.LogWarning("More than 1 HelpPageController");
			DestroyImmediate(gameObject);
			return;
		}
		
		_Instance = this;
	}
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void OpenHelpPage() {
		_Instance.openHelpPage(true);
    }
	
	public static void CloseHelpPage() {
		if(_Instance._isShowing == false) {
			return;
		}
		
		_Instance.openHelpPage(false);
    }
	
	void openHelpPage(bool b){
		
		if( b == true ) {
			enableHelpPage(true);
		}
		
		tc_root.Play( b );
        ts_root.Play( b );
		tt_root.Play( b );
	}

	private void enableHelpPage(bool b){
		if(b) MunerisCallBacks.Instance.ShowTakeOver();
		root.SetActive(b);
		_inHelpPage = b;
    }

	public void clicked(HelpPageBtnType hpbt) {
		if(_isShowing == false) {
			return;
		}
		
		switch(hpbt)
		{
			case HelpPageBtnType.Close:
				openHelpPage(false);
				break;
		}
	}
	/// <summary>
	/// Flips on every call: the first call marks the page as shown and the next one hides it. It
	/// must therefore be called exactly once per finished open and once per finished close.
	/// </summary>
	public void finishTweening() {
		if(!_isShowing)
		{
			_isShowing = true;
		}
		else
		{
			_isShowing = false;
			
			enableHelpPage(false);
		}
	}
	
	public static bool IsInHelpPage() {
		return _Instance._inHelpPage;
	}
}
