/*
 * Forwards a tap to TutorialController.clickedBtn, but ignores it while a rating pop-up is open or
 * while the current step's opening tween is still running.
 */
using UnityEngine;

public class TutorialBtn : MonoBehaviour {
	public TutorialController tutorialController;
	public TutorialBtnType tutorialBtnType;

	bool _canClick;
	public string tutorialName;

	void OnEnable (){
		_canClick = true;
	}

	void OnClick (){
		if(RatingViewController.IsRatingPopUp())return; 
		if(!tutorialController.isShowingTutorial())return;
		if(!_canClick)return;

		tutorialController.clickedBtn(tutorialBtnType,tutorialName);
	}
}
