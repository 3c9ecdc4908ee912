/*
 * Runs the pick-a-box bonus round. resetBoxes shows every box, gives each a random prize and hides
 * the accumulated jackpot in one of them. The first awardBox call reveals that box's prize, and
 * three seconds later Update returns to the main screen and starts a coin shower of that size.
 */
using System;
using System.Collections.Generic;
using Muneris.AppEvent;
using UnityEngine;

public class BoxesController : MonoBehaviour {

	public GameController gameController;
	public List< BoxController > boxes;
	public GameObject prefab_boxEffect;
	public UILabel labelJackPotAward;
	
	bool _boxAwarded;
	float _winTimeOut;
	int _amountToAward;
	
	BoxController jackPotBox;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if ( _winTimeOut > 0 ) {
			// Dividing by timeScale makes the 3 s wait real time whatever the game speed.
			_winTimeOut -= Time.deltaTime / Time.timeScale;
			if ( _winTimeOut <= 0 ) {
				gameController.setGameState( GameController.GameState.MainScreen );
				gameController.bonusDropper.Shower( _amountToAward ); 
			}
		}
	}
	
	public void awardBox( BoxController box ) {
		// Only the first box picked after resetBoxes pays out.
		if ( _boxAwarded ) {
			return;
		}
		_boxAwarded = true;
		box.gameObject.SetActiveRecursively( false );
		GameObject.Instantiate( this.prefab_boxEffect, box.transform.position + Vector3.up * 3.0f, Quaternion.identity );
		_winTimeOut = 3.0f;
		labelJackPotAward.transform.position = box.gameObject.transform.position + Vector3.up * 4.0f;
		labelJackPotAward.text = box.jackPotAmount + "\r\n" + Localization.instance.Get( "coins" ) + "!";
		FlurryController.LogEvent("Jackpot Box - Win", "amount", box.jackPotAmount.ToString() );
		_amountToAward = box.jackPotAmount;
		if ( jackPotBox == box ) {
			// Winning the hidden jackpot resets the pool to 1000, but _amountToAward was already
			// taken from the box, so the old pool is still paid.
			gameController.accumulatedJackPot = 1000;
			labelJackPotAward.text = Localization.instance.Get( "JACKPOT" ) + "!";
		}
	}
	
	public void resetBoxes() {
		_boxAwarded = false;
		foreach( BoxController box in boxes ) {
			box.gameObject.SetActiveRecursively( true );
			// The int Range excludes 300, so ordinary prizes are 100 to 299 coins.
			box.jackPotAmount = UnityEngine.Random.Range( 100, 300 );
		}
		jackPotBox = boxes[ UnityEngine.Random.Range( 0, boxes.Count ) ];
		jackPotBox.jackPotAmount = gameController.accumulatedJackPot;
	}
	
}
