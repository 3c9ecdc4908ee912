/*
 * Relays TutorialController.OnFinishTutorial to OnFinishTutorialToNextStep. It subscribes in Awake
 * and unsubscribes in OnDestroy, so a destroyed listener is not left attached to the static
 * delegate.
 */
using UnityEngine;
using System;

public class TutorialListener : MonoBehaviour {

	public static Action OnFinishTutorialToNextStep;
	
	void Awake (){
		addListener ();
	}

	void addListener(){
		TutorialController.OnFinishTutorial += onFinishTutorial;
	}
	
	void removeListener(){
		TutorialController.OnFinishTutorial -= onFinishTutorial;
	}
	
	void OnDestroy (){
		removeListener ();
	}

	/// <summary>
	/// Each of the eight listed tutorial names raises OnFinishTutorialToNextStep when it has
	/// subscribers. Any other name is ignored.
	/// </summary>
	void onFinishTutorial(string s){
		switch(s){
		case "TapToDropCoin":
			if(OnFinishTutorialToNextStep != null){
				OnFinishTutorialToNextStep();
			}
			break;
		case "Missions":
			if(OnFinishTutorialToNextStep != null){
				OnFinishTutorialToNextStep();
			}
			break;
		case "JellyBean":
			if(OnFinishTutorialToNextStep != null){
				OnFinishTutorialToNextStep();
			}
			break;
		case "MysteryBox":
			if(OnFinishTutorialToNextStep != null){
				OnFinishTutorialToNextStep();
			}
			break;
		case "Pizza":
			if(OnFinishTutorialToNextStep != null){
				OnFinishTutorialToNextStep();
			}
			break;
		case "Puzzle":
			if(OnFinishTutorialToNextStep != null){
				OnFinishTutorialToNextStep();
			}
			break;
		case "Doll":
			if(OnFinishTutorialToNextStep != null){
				OnFinishTutorialToNextStep();
			}
			break;

		case "ExtendPusher":
			if(OnFinishTutorialToNextStep != null){
				OnFinishTutorialToNextStep();
			}
			break;
		}
	}
}
