/*
 * Queues reward pop-ups and shows them one at a time, and slides a scene-transition panel in and
 * out. Requests enter a list through ShowEventPopUp, and checkShowPopUp shows the head item when
 * no tutorial runs and nothing else is showing. Each finishX method, called while that pop-up's
 * showing flag is set, schedules moveBackX after dialogDisplayTime seconds. moveBackX tweens the
 * pop-up out, clears the flags, removes the head item and tries the next one. A later finishX
 * call, with the flag cleared, deactivates the pop-up object. One static instance serves the
 * static entry points.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventPopUpController : MonoBehaviour {

	/// <summary>
	/// Raised by finishTransition with true while the panel should stay centered, and false once
	/// endTransition has sent it out.
	/// </summary>
	public static System.Action<bool> OnTransitionShow;
	/// <summary>
	/// Raised from moveBackOneStamp with the stamp count of the finished pop-up, before that item
	/// leaves the queue.
	/// </summary>
	public static System.Action<int> OnFinishShowGetStamp;

	public GameObject go_LevelUp;
	public GameObject go_Jackpot;
	public GameObject go_GetPuzzle;
	public GameObject go_GetJellyBean;
	public GameObject go_JackpotChance;
	public GameObject go_TimesUp;
	public GameObject go_GetStampCard;
	public GameObject go_GetCostume;
	public GameObject go_GetOneStamp;
	public GameObject go_StampSet;
	public TweenColor tc_JackpotBG;
	public TweenColor tc_GetPuzzleBG;
	public TweenColor tc_GetJellyBeanBG;
	public TweenColor tc_JackpotChanceBG;
	public TweenColor tc_GetOneStamp;
	public TweenScale ts_LevelUp;
	public TweenScale ts_Jackpot;
	public TweenScale ts_GetPuzzleIcon;
	public TweenScale ts_GetPuzzleDialog;
	public TweenScale ts_GetJellyBeanIcon;
	public TweenScale ts_GetJellyBeanDialog;
	public TweenScale ts_JackpotChance;
	public TweenScale ts_TimesUp;
	public TweenScale ts_StampCard;
	public TweenScale ts_StampCardDialog;
	public TweenScale ts_Costume;
	public TweenScale ts_CostumeDialog;
	public TweenScale ts_GetOneStamp;
	/// <summary>
	/// Stamp slots in order. Slot i stands for stamp i+1, so an ownedStamp of n maps to index n-1.
	/// </summary>
	public List<TweenScale> ts_Stamp;
	public TweenTransform tt_Transition;
	public GameObject transition_Right;
	public GameObject transition_Center;
	public GameObject transition_Left;
	public UILabel uiLabel_OneStamp;
	public UISprite uis_GetPuzzle;
	/// <summary>
	/// The current* fields remember the last content shown, so the one-argument show overloads can
	/// reuse it while closing.
	/// </summary>
	private UIAtlas currentPuzzleAtlas;
	private string currentPuzzleSprite;
	public UISprite uis_GetJellyBean;
	private string currentJellyBean;
	public UITexture uiT_GetCostume;
	private string currentCostume;
	/// <summary>
	/// First-in, first-out queue. Index 0 is the pop-up on screen while _isShowingEventPopUp is
	/// true, and only the moveBack methods remove it.
	/// </summary>
	private List<EventPopUpClass> _eventPopUpList = new List<EventPopUpClass>();
	/// <summary>
	/// Per-type showing flags. Each is set when its pop-up opens and cleared in its moveBack
	/// method, and the finish methods read it to tell opening from closing.
	/// </summary>
	private bool _showingJackpot;
	private bool _showingLevelUp;
	private bool _showingPuzzle;
	private bool _showingJellyBean;
	private bool _showingJackpotChance;
	private bool _showingTimesUp;
	private bool _showingGetOneStamp;
	private bool _showingStampCard;
	private bool _showingCostume;
	/// <summary>
	/// Seconds a pop-up stays open, counted from the call to its finish method.
	/// </summary>
	public float dialogDisplayTime = 4;
	/// <summary>
	/// True from the moment checkShowPopUp starts a pop-up until that pop-up's moveBack method
	/// runs. While true it blocks every other pop-up.
	/// </summary>
	private bool _isShowingEventPopUp = false;
	/// <summary>
	/// _isInTransition is true while the panel should stay centered. _isTransitioning stays true
	/// until finishTransition runs after the panel was sent out.
	/// </summary>
	private bool _isInTransition;
	private bool _isTransitioning;
	public UISprite uis_transitionIcon;
	public AudioClip audio_switchScene;
	/// <summary>
	/// Set in Awake, and every static method goes through it, so calling one before any instance
	/// has woken throws a NullReferenceException.
	/// </summary>
	private static EventPopUpController _Instance;

	void Awake()
	{
		// A second controller destroys its own object at once and skips registration, which leaves
		// the first one as _Instance.
		if (FindObjectsOfType(typeof(EventPopUpController)).Length > 1) 
		{
			Debug.LogWarning("More than 1 EventPopUpController");
			DestroyImmediate(this.gameObject);
			return;
		}
		_Instance = this;
		// Each of these handlers re-runs checkShowPopUp, so pop-ups held back by a tutorial step,
		// a notice or the offline-regen dialog appear once that step or dialog finishes.
		addListener();
	}
	
	private void addListener()
	{
		TutorialListener.OnFinishTutorialToNextStep += onFinishTutorialToNextStep;
		NoticePopUpController.OnNoticeClose += onNoticeClose;
		OfflineRegenViewController.OnOfflineRegenDialogClose += onOfflineRegenDialogClose;


	}
	
	private void removeListener()
	{
		TutorialListener.OnFinishTutorialToNextStep -= onFinishTutorialToNextStep;
		NoticePopUpController.OnNoticeClose -= onNoticeClose;
		OfflineRegenViewController.OnOfflineRegenDialogClose -= onOfflineRegenDialogClose;

	}
	
	// Use this for initialization
	void Start ()
	{
	}

	void OnDestroy()
	{
		// Unsubscribes from the static events so they stop calling this controller once it is
		// gone.
		removeListener();
	}

	void onFinishTutorialToNextStep()
	{
		checkShowPopUp();
	}

	void onNoticeClose()
	{
		checkShowPopUp ();
	}
	
	void onOfflineRegenDialogClose()
	{
		checkShowPopUp();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public static void ShowEventPopUp(EventPopUpClass epc)
	{
		_Instance.showEventPopUp (epc);
	}

	/// <summary>
	/// Always enqueues the request, but starts it only on the main screen, with no offline-regen
	/// pop-up and nothing already showing. Otherwise the item waits for a handler or the next
	/// moveBack to call checkShowPopUp.
	/// </summary>
	public void showEventPopUp(EventPopUpClass epc)
	{
		_eventPopUpList.Add (epc);
		
		if (GameController.SharedInstance.gameState != GameController.GameState.MainScreen) {
			return;
		}
		if (OfflineRegenViewController.IsOfflineRegenPopUp ()) {
			return;
		}

		if (_isShowingEventPopUp) {
			return;
		}
		
		checkShowPopUp ();
	}
	
	private void checkShowPopUp()
	{
		// The tutorial check runs on every attempt, so items queued during a tutorial stay in the
		// list until a later call.
		if (TutorialController.IsInTutorial (false)) {
			return;
		}

		if (_isShowingEventPopUp) {
			return;
		}
		
		if (_eventPopUpList.Count < 1) {
			return;
		}
		
		switch (_eventPopUpList[0].eventPopUpType) {
		case EventPopUpType.Jackpot:
			showJackpot(true);
			break;
		case EventPopUpType.GetPuzzle:
			showGetPuzzle(true, 
			              _eventPopUpList[0].atlas, _eventPopUpList[0].spriteName);
			break;
		case EventPopUpType.LevelUp:
			showLevelUp(true);
			break;
		case EventPopUpType.GetJellyBean:
			showGetJellyBean(true, _eventPopUpList[0].spriteName);
			break;
		case EventPopUpType.JackpotChance:
			showJackpotChance(true);
			break;
		case EventPopUpType.TimesUp:
			showTimesUp(true);
			break;
		case EventPopUpType.GetOneStamp:
			showGetOneStamp(true);
			break;
		case EventPopUpType.GetStampCard:
			showGetStampCard(true);
			break;
		case EventPopUpType.GetCostume:
			showGetCostume(true, _eventPopUpList[0].spriteName);
			break;
		}
		 // Set after the switch and cleared only by a moveBack method.
		 _isShowingEventPopUp = true;
	}

	void showJackpot(bool b)
	{
		if (b) {
			// Opening uses a half-second bounce. Closing switches the same tween to a
			// quarter-second linear run played with Play(false).
			ts_Jackpot.duration = 0.5f;
			ts_Jackpot.method = UITweener.Method.BounceIn;
			_showingJackpot = true;
			// The object is activated before the tween starts so the bounce is visible. On close
			// it stays active until finishJackPotTransition deactivates it.
			enableJackpot(b);
		} else {
			ts_Jackpot.duration = 0.25f;
			ts_Jackpot.method = UITweener.Method.Linear;
		}
		
		tc_JackpotBG.Play(b);
		ts_Jackpot.Play(b);
	}
	
	void enableJackpot(bool b)
	{
		go_Jackpot.SetActive(b);
	}

	void showJackpotChance(bool b)
	{
		if (b) {
			ts_JackpotChance.duration = 0.5f;
			ts_JackpotChance.method = UITweener.Method.BounceIn;
			_showingJackpotChance = true;
			enableJackpotChance(b);
		} else {
			ts_JackpotChance.duration = 0.25f;
			ts_JackpotChance.method = UITweener.Method.Linear;
		}
		
		tc_JackpotChanceBG.Play(b);
		ts_JackpotChance.Play(b);
	}
	
	void enableJackpotChance(bool b)
	{
		go_JackpotChance.SetActive(b);
	}

	/// <summary>
	/// Reuses the stored atlas and sprite, so the icon stays the same while it tweens out.
	/// </summary>
	void showGetPuzzle(bool b)
	{
		showGetPuzzle (b, currentPuzzleAtlas, currentPuzzleSprite);
	}
	
	void showGetPuzzle(bool b, UIAtlas atlas, string spriteName)
	{
		// The sprite is assigned both when showing and when hiding, but only showing stores it.
		uis_GetPuzzle.atlas = atlas;
		uis_GetPuzzle.spriteName = spriteName;
		uis_GetPuzzle.MakePixelPerfect ();
		
		if (b) {
			enablePuzzle(b);
			ts_GetPuzzleIcon.duration = 0.5f;
			ts_GetPuzzleIcon.method = UITweener.Method.BounceIn;
			ts_GetPuzzleDialog.duration = 0.5f;
			ts_GetPuzzleDialog.method = UITweener.Method.BounceIn;
			
			currentPuzzleAtlas = atlas;
			currentPuzzleSprite = spriteName;
			_showingPuzzle = true;
		} else {
			ts_GetPuzzleIcon.duration = 0.25f;
			ts_GetPuzzleIcon.method = UITweener.Method.Linear;
			ts_GetPuzzleDialog.duration = 0.25f;
			ts_GetPuzzleDialog.method = UITweener.Method.Linear;
		}
		
		tc_GetPuzzleBG.Play(b);
		ts_GetPuzzleIcon.Play(b);
		ts_GetPuzzleDialog.Play(b);
	}
	
	void enablePuzzle(bool b)
	{
		go_GetPuzzle.SetActive(b);
	}
	
	void showLevelUp(bool b)
	{
		if (b) {
			enableLevelUp(b);
			ts_LevelUp.duration = 0.5f;
			ts_LevelUp.method = UITweener.Method.BounceIn;
			_showingLevelUp = true;
		} else {
			ts_LevelUp.duration = 0.25f;
			ts_LevelUp.method = UITweener.Method.Linear;
		}
		
		ts_LevelUp.Play(b);
	}
	
	void enableLevelUp(bool b)
	{
		go_LevelUp.SetActive(b);
	}
	
	void showTimesUp(bool b)
	{
		if (b) {
			enableTimesUp(b);
			ts_TimesUp.duration = 0.5f;
			ts_TimesUp.method = UITweener.Method.BounceIn;
			_showingTimesUp = true;
		} else {
			ts_TimesUp.duration = 0.25f;
			ts_TimesUp.method = UITweener.Method.Linear;
		}
		ts_TimesUp.Play(b);
	}
	
	void enableTimesUp(bool b)
	{
		go_TimesUp.SetActive(b);
	}
	
	void showGetJellyBean(bool b)
	{
		showGetJellyBean (b, currentJellyBean);
	}
	
	void showGetJellyBean(bool b, string spriteName)
	{
		uis_GetJellyBean.spriteName = spriteName;
		uis_GetJellyBean.MakePixelPerfect ();
		
		if (b) {
			enableJellyBean(b);
			ts_GetJellyBeanIcon.duration = 0.5f;
			ts_GetJellyBeanIcon.method = UITweener.Method.BounceIn;
			
			currentJellyBean = spriteName;
			_showingJellyBean = true;
		} else {
			ts_GetJellyBeanIcon.duration = 0.25f;
			ts_GetJellyBeanIcon.method = UITweener.Method.Linear;
		}
		
		ts_GetJellyBeanIcon.Play(b);
	}
	
	void enableJellyBean(bool b)
	{
		go_GetJellyBean.SetActive(b);
	}
	
	//=============================================
	
	void showGetOneStamp(bool b)
	{
		if (b) {
			enableOneStamp (b);
			ts_GetOneStamp.duration = 0.5f;
			ts_GetOneStamp.method = UITweener.Method.BounceIn;
			_showingGetOneStamp = true;
		} else {
			ts_GetOneStamp.duration = 0.25f;
			ts_GetOneStamp.method = UITweener.Method.Linear;
		}

		tc_GetOneStamp.Play(b);
		ts_GetOneStamp.Play (b);
	}
	
	void enableOneStamp(bool b)
	{
		go_GetOneStamp.SetActive(b);
		enableStampSet (b);
		if (b) {
			// Clears every slot, then enablePreviousStamp turns on the stamps owned before this
			// one, which leaves the new slot for playCurrentStampAnimation.
			disableAllStamp ();
			enablePreviousStamp ();
			updateOneStampLabel();
		}
	}

	void updateOneStampLabel()
	{
		int amount = _eventPopUpList [0].ownedStamp;
		// The reward starts at 10 and grows by 5 per stamp: ownedStamp 1 gives "+10", 3 gives 10 +
		// 2*5 = "+20", and 0 gives "+5".
		uiLabel_OneStamp.text = "+" + (10 + (amount - 1)*5).ToString ();
	}

	void disableAllStamp()
	{
		for (int i = 0; i < ts_Stamp.Count; i++) {
			ts_Stamp[i].gameObject.SetActive(false);
		}
	}

	void enableStampSet(bool b)
	{
		go_StampSet.SetActive (b);
	}

	void enablePreviousStamp()
	{
		int amount = _eventPopUpList [0].ownedStamp;
		for (int i = 0; i < ts_Stamp.Count; i++) {
			// With ownedStamp 3, slots 0 and 1 show and slot 2 onward are hidden. A count of 1 or
			// less hides every slot.
			if (i < amount - 1) {
				ts_Stamp[i].gameObject.SetActive(true);
			} else {
				ts_Stamp[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows and plays only slot ownedStamp-1. With a count outside 1 to ts_Stamp.Count, no slot
	/// plays.
	/// </summary>
	void playCurrentStampAnimation()
	{
		int amount = _eventPopUpList [0].ownedStamp;
		for (int i = 0; i < ts_Stamp.Count; i++) {
			if (i == amount - 1) {
				ts_Stamp[i].gameObject.SetActive(true);
				ts_Stamp[i].Play(true);
			}
		}



	}

	void showGetStampCard(bool b)
	{
		if (b) {
			enableGetStampCard(b);
			ts_StampCard.duration = 0.5f;
			ts_StampCard.method = UITweener.Method.BounceIn;
			ts_StampCardDialog.duration = 0.5f;
			ts_StampCardDialog.method = UITweener.Method.BounceIn;
			
			_showingStampCard = true;
		} else {
			ts_StampCard.duration = 0.25f;
			ts_StampCard.method = UITweener.Method.Linear;
			ts_StampCardDialog.duration = 0.25f;
			ts_StampCardDialog.method = UITweener.Method.Linear;
		}
		
		ts_StampCard.Play(b);
		ts_StampCardDialog.Play(b);
	}
	
	void enableGetStampCard(bool b)
	{
		go_GetStampCard.SetActive (b);
	}

	void showGetCostume(bool b)
	{
		showGetCostume (b, currentCostume);
	}

	void showGetCostume(bool b, string spriteName)
	{
		// Loads the texture at the Resources path Costume/<spriteName>. If no asset matches, the
		// texture becomes null.
		uiT_GetCostume.material.mainTexture = (Texture)Resources.Load("Costume/" + spriteName);
		uiT_GetCostume.MakePixelPerfect ();
		
		if (b) {
			enableGetCostume(b);
			ts_Costume.duration = 0.5f;
			ts_Costume.method = UITweener.Method.BounceIn;
			ts_CostumeDialog.duration = 0.5f;
			ts_CostumeDialog.method = UITweener.Method.BounceIn;
			
			currentCostume = spriteName;
			_showingCostume = true;
		} else {
			ts_Costume.duration = 0.25f;
			ts_Costume.method = UITweener.Method.Linear;
			ts_CostumeDialog.duration = 0.25f;
			ts_CostumeDialog.method = UITweener.Method.Linear;
		}
		
		ts_Costume.Play(b);
		ts_CostumeDialog.Play(b);
	}
	
	void enableGetCostume(bool b)
	{
		go_GetCostume.SetActive (b);
	}

	/// <summary>
	/// Same as scene 0, which hides the icon and keeps the panel centered for 2 seconds.
	/// </summary>
	public static void SceneTransition(bool b)
	{
		SceneTransition (b, 0);
	}

	public static void SceneTransition(bool b, int scene)
	{ 
		_Instance.startTransition (scene);
		SFXController.PlayOneShot (_Instance.audio_switchScene);
	}

	/// <summary>
	/// Scenes 1, 2 and 3 each show their own icon and keep the panel centered for 4 seconds. Scene
	/// 0 hides the icon. Any other value keeps 2 seconds and leaves the icon as it was.
	/// </summary>
	void startTransition(int scene)
	{
		float time = 2f;
		if (scene == 0) {
			uis_transitionIcon.enabled = false;
		}
		if (scene == 1) {
			uis_transitionIcon.enabled = true;
			uis_transitionIcon.spriteName = "ui_scene_change_e1";
			uis_transitionIcon.MakePixelPerfect();
			time = 4;
		}
		if (scene == 2) {
			uis_transitionIcon.enabled = true;
			uis_transitionIcon.spriteName = "ui_scene_change_e2";
			uis_transitionIcon.MakePixelPerfect();
			time = 4;
		}
		if (scene == 3) {
			uis_transitionIcon.enabled = true;
			uis_transitionIcon.spriteName = "ui_scene_change_e3";
			uis_transitionIcon.MakePixelPerfect();
			time = 4;
		}
		
		tt_Transition.method = UITweener.Method.EaseOut;
		tt_Transition.from = transition_Right.transform;
		tt_Transition.to = transition_Center.transform;
		// Reset before Play so the tween starts from the newly set from transform.
		tt_Transition.Reset ();
		tt_Transition.Play (true);
		_isInTransition = true;
		_isTransitioning = true;
		
		// Cancels any pending endTransition, so a new transition restarts the timer and an older
		// call cannot end it early.
		CancelInvoke ("endTransition");
		
		Invoke ("endTransition", time);
	}

	/// <summary>
	/// Reports _isInTransition to listeners. When called after endTransition has cleared that flag,
	/// it also clears the flag that IsInTransitioning reports.
	/// </summary>
	public void finishTransition()
	{
		if (OnTransitionShow != null) {
			OnTransitionShow(_isInTransition);
		}
		if (!_isInTransition) {
			_isTransitioning = false;
		}
	}

	/// <summary>
	/// Slides the panel from the center to the left and marks it as no longer held.
	/// _isTransitioning stays true until finishTransition runs.
	/// </summary>
	void endTransition()
	{
		tt_Transition.method = UITweener.Method.EaseIn;
		tt_Transition.from = transition_Center.transform;
		tt_Transition.to = transition_Left.transform;
		tt_Transition.Reset ();
		tt_Transition.Play (true);
		_isInTransition = false;
	}

	public static bool IsInTransitioning()
	{
		return _Instance._isTransitioning;
	}
	//=============================================

	public void finishJackPotTransition()
	{
		// While _showingJackpot is set this schedules the close. After moveBackJackpot has cleared
		// the flag, the same call deactivates the object.
		if (_showingJackpot) {
			Invoke ("moveBackJackpot", dialogDisplayTime);
		} else {
			enableJackpot(false);
		}
	}
	
	void moveBackJackpot()
	{
		_showingJackpot = false;
		// The busy flag is cleared and the head item removed before checkNextEventPopUp runs, so
		// the next pop-up can start while this one tweens out.
		_isShowingEventPopUp = false;
		showJackpot (false);
		
		if (_eventPopUpList.Count > 0) {
			_eventPopUpList.RemoveAt(0);
		}
		checkNextEventPopUp ();
	}
	
	
	public void finishJackPotChanceTransition()
	{
		if (_showingJackpotChance) {
			Invoke ("moveBackJackpotChance", dialogDisplayTime);
		} else {
			enableJackpotChance(false);
		}
	}
	
	void moveBackJackpotChance()
	{
		_showingJackpotChance = false;
		_isShowingEventPopUp = false;
		showJackpotChance (false);
		
		if (_eventPopUpList.Count > 0) {
			_eventPopUpList.RemoveAt(0);
		}
		checkNextEventPopUp ();
	}
	
	public void finishPuzzleTransition()
	{
		if (_showingPuzzle) {
			Invoke ("moveBackPuzzle", dialogDisplayTime);
		} else {
			enablePuzzle(false);
		}
	}
	
	void moveBackPuzzle()
	{
		_showingPuzzle = false;
		_isShowingEventPopUp = false;
		// Hides with the stored atlas and sprite, because the queue item is removed only
		// afterwards.
		showGetPuzzle (false);
		
		if (_eventPopUpList.Count > 0) {
			_eventPopUpList.RemoveAt(0);
		}
		checkNextEventPopUp ();
	}
	
	public void finishLevelUpTransition()
	{
		if (_showingLevelUp) {
			Invoke ("moveBackLevelUp", dialogDisplayTime);
		} else {
			enableLevelUp(false);
		}
	}
	
	void moveBackLevelUp()
	{
		_showingLevelUp = false;
		_isShowingEventPopUp = false;
		showLevelUp (false);
		
		if (_eventPopUpList.Count > 0) {
			_eventPopUpList.RemoveAt(0);
		}
		checkNextEventPopUp ();
	}
	
	public void finishTimesUpTransition()
	{
		if (_showingTimesUp) {
			Invoke ("moveBackTimesUp", dialogDisplayTime);
		} else {
			enableTimesUp(false);
		}
		
	}
	
	void moveBackTimesUp()
	{
		_showingTimesUp = false;
		_isShowingEventPopUp = false;
		showTimesUp (false);
		
		if (_eventPopUpList.Count > 0) {
			_eventPopUpList.RemoveAt(0);
		}
		checkNextEventPopUp ();
	}
	
	public void finishJellyBeanTransition()
	{
		if (_showingJellyBean) {
			Invoke ("moveBackJellyBean", dialogDisplayTime);
		} else {
			enableJellyBean(false);
		}
	}
	
	void moveBackJellyBean()
	{
		_showingJellyBean = false;
		_isShowingEventPopUp = false;
		showGetJellyBean (false);
		
		if (_eventPopUpList.Count > 0) {
			_eventPopUpList.RemoveAt(0);
		}
		checkNextEventPopUp ();
	}
	
	/// <summary>
	/// Lets other code resume the queue, for example after a state that made checkShowPopUp return
	/// early.
	/// </summary>
	public static void CheckNextPopUp()
	{
		_Instance.checkNextEventPopUp ();
	}
	
	void checkNextEventPopUp()
	{
		if (_eventPopUpList.Count > 0) {
			checkShowPopUp ();
		}
	}
	//=============================================
	
	public void finishOneStamp()
	{
		// A call while the stamp pop-up is showing plays the new stamp. A later call, after
		// moveBackOneStamp, hides the stamp pop-up and opens the Stamp tutorial.
		if (_showingGetOneStamp) {
			playCurrentStampAnimation ();
		} else {
			enableOneStamp (false);
			TutorialController.ShowTutorial("Stamp");
		}
	}

	public void finishStampAnimation(){
		// Schedules the close only while the stamp pop-up is still showing.
		if (_showingGetOneStamp) {
			Invoke ("moveBackOneStamp", dialogDisplayTime);
		}
	}

	void moveBackOneStamp()
	{
		_showingGetOneStamp = false;
		_isShowingEventPopUp = false;
		showGetOneStamp (false);
		// Listeners get the stamp count before the head item is removed.
		if (OnFinishShowGetStamp != null && _eventPopUpList.Count > 0) {
			OnFinishShowGetStamp(_eventPopUpList[0].ownedStamp);
		}
		
		if (_eventPopUpList.Count > 0) {
			_eventPopUpList.RemoveAt(0);
		}

		checkNextEventPopUp ();
	}
	//=============================================
	
	public void finishStampCardTransition()
	{
		if (_showingStampCard) {
			Invoke ("moveBackStampCard", dialogDisplayTime);
		} else {
			enableGetStampCard(false);
		}
	}
	
	void moveBackStampCard()
	{
		_showingStampCard = false;
		_isShowingEventPopUp = false;
		showGetStampCard (false);
		
		if (_eventPopUpList.Count > 0) {
			_eventPopUpList.RemoveAt(0);
		}
		checkNextEventPopUp ();
	}
	//=============================================
	
	public void finishCostumeTransition()
	{
		if (_showingCostume) {
			Invoke ("moveBackCostume", dialogDisplayTime);
		} else {
			enableGetCostume(false);
		}
	}
	
	void moveBackCostume()
	{
		_showingCostume = false;
		_isShowingEventPopUp = false;
		showGetCostume (false);
		
		if (_eventPopUpList.Count > 0) {
			_eventPopUpList.RemoveAt(0);
		}
		checkNextEventPopUp ();
	}
}
