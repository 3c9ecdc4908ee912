/*
 * Plays queued, multi-step tutorial dialogs one at a time and remembers finished ones in
 * PlayerPrefs. ShowTutorial adds a name to showList unless its saveName flag is already set, and
 * it starts the head of the queue when no tutorial is running. Each step opens by playing its
 * TweenScale forward. The tween's finish callback, finishTransition, first marks the step as
 * shown. After closeTutorial plays the tween backward, finishTransition hides the step and then
 * either opens the next step or saves completion and moves to the next queued tutorial. The static
 * members work through the single instance held in _Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// tutorialName is the key in TutorialMaps, and saveName is the PlayerPrefs key that is set to 1
/// once the last step has closed.
/// </summary>
[Serializable]
public class TutorialSet{
	public string tutorialName;
	public string saveName;
	public List<TutorialInfo> tutorialInfo;
}

[Serializable]
public class TutorialInfo{
	public string desc;
	public string title;
	public string spriteName;
	public GameObject root;
	public TweenScale ts_root;
	/// <summary>
	/// When true, the step closes itself showSecPerDialog seconds after its opening tween finishes.
	/// </summary>
	public bool autoClose;
}

public class TutorialController : MonoBehaviour {

	public List<TutorialSet> tutorialSet;

	public static Action<string> OnFinishTutorial;
	public TutorialBtn tutorialBtn;
	/// <summary>
	/// Queue of tutorial names. Index 0 is the tutorial being shown, and it is removed only when
	/// its last step closes.
	/// </summary>
	public static List<string> showList = new List<string>();
	public string currentTutorialName;

	/// <summary>
	/// Static, so the sets registered by init are reachable from the static methods. A name that is
	/// already present is not replaced.
	/// </summary>
	public static Dictionary<string,TutorialSet> TutorialMaps = new Dictionary<string, TutorialSet>();
	int _currentStep;
	int _currentTutorialTotalStep;

	bool _isAutoClose;

	public UISprite uis_TutorialIcon;
	public UILabel uiLabel_Title;
	public UILabel uiLabel_Desc;

	static TutorialController _Instance;
	bool _inTutorial;
	/// <summary>
	/// False while a step's opening tween runs and true once it has finished. TutorialBtn ignores
	/// clicks while it is false, and finishTransition uses it to tell the opening callback from the
	/// closing one.
	/// </summary>
	bool _isShowingTutorial;

	public bool showTutorialEveryTime;
	public float showSecPerDialog = 4;
	void Awake (){
		// If another TutorialController exists, this one destroys its own GameObject at once,
		// before it touches _Instance or TutorialMaps.
		if(FindObjectsOfType(typeof(TutorialController)).Length > 1){
			Debug.LogWarning("More than 1 TutorialController");
			DestroyImmediate(gameObject);
			return;
		}
		_Instance = this;

		init ();
	}
	
	void init (){
		for(int i = 0; i < tutorialSet.Count; i ++){
			if(!TutorialMaps.ContainsKey(tutorialSet[i].tutorialName)){
				TutorialMaps.Add(tutorialSet[i].tutorialName,tutorialSet[i]);
			}
		}
	}
	
	public static void ShowTutorial (string tutorialName){
		// A name that is already queued is ignored. The name must be a key in TutorialMaps and
		// _Instance must be set, or the lookups below throw.
		if(showList.Contains(tutorialName))return;

		if(PlayerPrefs.GetInt(TutorialMaps[tutorialName].saveName,0) == 0){
			if(!showList.Contains(tutorialName))
				showList.Add(tutorialName);
			
			// While a tutorial runs, the new name waits in showList, and checkNextTutor starts it
			// after the current one finishes.
			if(!_Instance._inTutorial){
				_Instance.showTutorial(showList[0]);
			}
		}
	}

	void showTutorial (string tutorialName){
		_currentStep = 0;
		_currentTutorialTotalStep = TutorialMaps[tutorialName].tutorialInfo.Count;
		currentTutorialName = tutorialName;

		_inTutorial = true;
		openTutorial();
	}

	void openTutorial(){
		TutorialInfo ti = TutorialMaps[currentTutorialName].tutorialInfo[_currentStep];
		Localization l = Localization.instance;
		ti.root.SetActive(true);
		ti.ts_root.Play(true);
		ti.ts_root.eventReceiver = gameObject;
		ti.ts_root.callWhenFinished = "finishTransition";

		_isShowingTutorial = false;
		_isAutoClose = ti.autoClose;

		// An empty spriteName hides the icon. An empty desc or title leaves the label's previous
		// text in place.
		if(ti.spriteName == string.Empty){
			uis_TutorialIcon.enabled = false;
		}else{
			uis_TutorialIcon.enabled = true;
			uis_TutorialIcon.spriteName = ti.spriteName;
			uis_TutorialIcon.MakePixelPerfect();
		}
		if(ti.desc != string.Empty){
			uiLabel_Desc.text = l.Get(ti.desc);
		}
		if(ti.title != string.Empty){
			uiLabel_Title.text = l.Get(ti.title);
		}

		enableClickBroad (true);
		updateClickBroadInfo (currentTutorialName);

	}

	public void closeTutorial(string tutorialName){
		// Cancels a pending auto close, so a manual click is not followed by a second backward
		// play.
		CancelInvoke("autoCloseTutorial");
		TutorialMaps[currentTutorialName].tutorialInfo[_currentStep].ts_root.Play(false);
	}

	void enableClickBroad(bool b){
		tutorialBtn.gameObject.SetActive(b);
	}

	void updateClickBroadInfo (string tutorialName){
		tutorialBtn.tutorialName = tutorialName;
	}

	public void clickedBtn (TutorialBtnType tbt, string tutorialName){
		switch(tbt){
		case TutorialBtnType.click:
			closeTutorial(tutorialName);
			break;
		}
	}

	public void finishTransition(){
		// Closing callback: hides the step and then advances. With 3 steps, steps 0 and 1 open the
		// next step. At step 2 (2 >= 3 - 1) the tutorial is saved as done and removed from the
		// queue.
		if(_isShowingTutorial){
			TutorialMaps[currentTutorialName].tutorialInfo[_currentStep].root.SetActive(false);
			enableClickBroad(false);
			
			if(_currentStep >= _currentTutorialTotalStep - 1){
				PlayerPrefs.SetInt(TutorialMaps[currentTutorialName].saveName,1);
				_inTutorial = false;
				showList.RemoveAt(0);

				checkNextTutor();
			}else{
				_currentStep ++;
				openTutorial();
			}
		}else{
			// Opening callback: from now on the step accepts clicks, and with autoClose set,
			// autoCloseTutorial is scheduled.
			if(_isAutoClose){
				Invoke("autoCloseTutorial",showSecPerDialog);
			}
			_isShowingTutorial = true;
		}
	}

	void autoCloseTutorial (){
		closeTutorial(currentTutorialName);
	}

	void checkNextTutor(){
		// OnFinishTutorial fires only once the queue is empty, and it carries the name of the last
		// tutorial that finished.
		if(showList.Count > 0){
			showTutorial(showList[0]);
		}else if(OnFinishTutorial != null){
			OnFinishTutorial(currentTutorialName);
		}
	}

	void Start (){
		ShowTutorial("TapToDropCoin");

	}

	public static bool IsInTutorial (bool filterSpCase)
	{
		// With filterSpCase true, this tutorial is reported as not in progress even while it runs.
		if(filterSpCase && _Instance.currentTutorialName == "TapToDropCoin")return false;
		return _Instance._inTutorial;
	}

	public bool isShowingTutorial (){
		return _Instance._isShowingTutorial;
	}
	
	void Update () {
	}

	

	public static bool IsFinishTutorStep (string s){
		// True once the tutorial's saveName pref is nonzero, which happens after its last step has
		// closed.
		return (PlayerPrefs.GetInt(TutorialMaps[s].saveName,0) == 0)?false:true;
	}
}
