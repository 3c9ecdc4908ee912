/*
 * Tracks three daily stamp goals (a visit, a shop purchase and 100 collected coins) and awards a
 * stamp through gameController.costumes when each goal is met. It also shows the stamp costumes in
 * a five-slot carousel. Start loads the goal flags from PlayerData and clears them when the stored
 * day differs from today; awards and OnApplicationQuit write them back. Collected coins arrive
 * through CoinKiller.CoinKilled and raise the counter that Update checks each frame. refreshUI
 * draws nothing while ui_stamps is inactive, so _dirtyHack repeats the redraw for a few frames
 * after the panel appears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StampController : MonoBehaviour {

	public GameController gameController;

	public GameObject ui_stamps;

	public CostumeButtonController cbMAIN;
	public CostumeButtonController cbL1;
	public CostumeButtonController cbL2;
	public CostumeButtonController cbR1;
	public CostumeButtonController cbR2;
		
	/// <summary>
	/// Index into the Stamps costume subset that is shown in the centre slot. The other four slots
	/// show its neighbours.
	/// </summary>
	private int _displayedIndex;

	public UILabel coinCountLabel;
	public UILabel stampCardLabel;

	public List<UISlicedSprite> stampLabels;

	// dailyStamps
	public bool dailyStamp_Shop = false;
	public bool dailyStamp_Visit = false;
	public bool dailyStamp_Get100Coins = false;
	public int dailyStamp_coinCount = 0;
	public UISprite sprite_shop;
	public UISprite sprite_visit;
	public UISprite sprite_got100;
	/// <summary>
	/// The day the flags belong to, stored as the string DateTime.Today.ToString() and compared as
	/// that string.
	/// </summary>
	private string _dailyStamp_Date;

	// fix dirty UI
	private int _dirtyHack = 0;


	void Start () {
		GameController.GameStateChanged += gameStateChange;
		CoinKiller.CoinKilled += CoinDestroyedEvent;

		_dailyStamp_Date = PlayerData.dailyStamp_Date;
		dailyStamp_Shop = PlayerData.dailyStamp_Shop;
		dailyStamp_Visit = PlayerData.dailyStamp_Visit ;
		dailyStamp_Get100Coins = PlayerData.dailyStamp_Get100Coins;
		dailyStamp_coinCount = PlayerData.dailyStamp_coinCount;
		// A new day clears every goal and the coin count. Only the date is written to PlayerData
		// here; the cleared flags are written on the next award or on quit.
		if (DateTime.Today.ToString () != _dailyStamp_Date)
		{
			_dailyStamp_Date = DateTime.Today.ToString();
			PlayerData.dailyStamp_Date = _dailyStamp_Date;
			dailyStamp_Shop = false;
			dailyStamp_Visit = false;
			dailyStamp_Get100Coins = false;
			dailyStamp_coinCount = 0;
		}
	}

	void OnDestroy () {
		GameController.GameStateChanged -= gameStateChange;
		CoinKiller.CoinKilled -= CoinDestroyedEvent;
	}
	
	public void OnApplicationQuit()
	{
		// daily stamps
		PlayerData.dailyStamp_Date = _dailyStamp_Date;
		PlayerData.dailyStamp_Shop = dailyStamp_Shop;
		PlayerData.dailyStamp_Visit = dailyStamp_Visit;
		PlayerData.dailyStamp_Get100Coins = dailyStamp_Get100Coins;
		PlayerData.dailyStamp_coinCount = dailyStamp_coinCount;
	}

	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.R))
		{
			refreshUI();
		}

		// _dirtyHack is held at 5 while the panel is hidden, so once it shows, refreshUI runs on
		// each of the first 5 visible frames.
		if(ui_stamps.activeInHierarchy && _dirtyHack > 0)
		{
			refreshUI();
			_dirtyHack --;
		}

		if(!ui_stamps.activeInHierarchy)
		{
			_dirtyHack = 5;
		}

		// The visit stamp is granted on the first frame after each daily reset.
		if(!dailyStamp_Visit)
		{
			dailyStamp_Visit = true;
			gameController.costumes.awardStamp("Daily");
			PlayerData.dailyStamp_Visit = dailyStamp_Visit;
			refreshUI();
			FlurryController.LogEvent("Stamp - Awarded Stamp", "reason", "Daily Visit");
		}

		// Checked every frame, so the coin stamp is awarded on the first frame after the count
		// reaches 100.
		if(!dailyStamp_Get100Coins && dailyStamp_coinCount >= 100)
		{
			dailyStamp_Get100Coins = true;
			gameController.costumes.awardStamp("Coins");
			PlayerData.dailyStamp_Get100Coins = dailyStamp_Get100Coins;
			refreshUI();
			FlurryController.LogEvent("Stamp - Awarded Stamp", "reason", "Collected 100 Coins");
		}
	}

	public void CoinDestroyedEvent(CoinKiller.KillerMode killerMode, CoinController cC)
	{
		// Only coins that are collected count toward the daily 100, and only these four coin
		// types.
		if (killerMode == CoinKiller.KillerMode.CollectCoin)
		{
			if (cC.coinType == CoinController.CoinType.Coin_1 || 
				cC.coinType == CoinController.CoinType.Coin_2 ||
				cC.coinType == CoinController.CoinType.Coin_3 ||
				cC.coinType == CoinController.CoinType.Coin_Giant)
			{
				dailyStamp_coinCount++;
				refreshUI();
			}
		}
	}

	public void shopItemBought()
	{
		if(!dailyStamp_Shop)
		{
			dailyStamp_Shop = true;
			gameController.costumes.awardStamp("Shop");
			refreshUI();
			PlayerData.dailyStamp_Shop = dailyStamp_Shop;
			FlurryController.LogEvent("Stamp - Awarded Stamp", "reason", "Bought Shop Item");
		}
	}

	public void gameStateChange()
	{
		// Any game state change recentres the carousel on the first costume.
		_displayedIndex = 0;
		refreshUI();
	}
	
	public void scrollCostumeRight()
	{
		_displayedIndex++;

		// Wraps around. With 4 costumes, index 3 goes to 4 and is reset to 0.
		if(_displayedIndex >= gameController.costumes.getCostumeInfoSubSet(CostumeController.CostumeMode.Stamps).Count)
		{
			_displayedIndex = 0;	
		}
		refreshUI();
		_dirtyHack = 5;
	}
			
	public void scrollCostumeLeft()
	{
		_displayedIndex--;
		// Moving left of the first costume wraps to the last one.
		if(_displayedIndex < 0)
		{
			_displayedIndex = gameController.costumes.getCostumeInfoSubSet(CostumeController.CostumeMode.Stamps).Count - 1;
		}
		refreshUI();
		_dirtyHack = 5;
	}
	
	public void refreshUI()
	{
		if (!ui_stamps.activeInHierarchy)
		{
			return;
		}
		coinCountLabel.text = dailyStamp_coinCount.ToString();
		List<CostumeController.CostumeInfo> ciSubSet = gameController.costumes.getCostumeInfoSubSet(CostumeController.CostumeMode.Stamps);
		cbMAIN.costumeInfo = ciSubSet[_displayedIndex];
		cbMAIN.gameStateChange();
		
		// A neighbour slot is shown only if its index exists. With 5 costumes and index 3, L1 = 2,
		// L2 = 1 and R1 = 4, while R2 is hidden because 3 < 5 - 2 is false.
		if(_displayedIndex > 0)
		{
			cbL1.transform.gameObject.SetActiveRecursively(true);
			cbL1.costumeInfo = ciSubSet[_displayedIndex-1];
			cbL1.gameStateChange();
		}
		else
		{cbL1.transform.gameObject.SetActiveRecursively(false);}
		
		if(_displayedIndex > 1)
		{
			cbL2.transform.gameObject.SetActiveRecursively(true);
			cbL2.costumeInfo = ciSubSet[_displayedIndex-2];
			cbL2.gameStateChange();
		}
		else
		{cbL2.transform.gameObject.SetActiveRecursively(false);}
		
		if(_displayedIndex < ciSubSet.Count-1)
		{
			cbR1.transform.gameObject.SetActiveRecursively(true);
			cbR1.costumeInfo = ciSubSet[_displayedIndex+1];
			cbR1.gameStateChange();
		}
		else
		{cbR1.transform.gameObject.SetActiveRecursively(false);}
		
		if(_displayedIndex < ciSubSet.Count-2)
		{
			cbR2.transform.gameObject.SetActiveRecursively(true);
			cbR2.costumeInfo = ciSubSet[_displayedIndex+2];
			cbR2.gameStateChange();
		}
		else
		{cbR2.transform.gameObject.SetActiveRecursively(false);}

		CostumeController.CostumeInfo currentStampCard = gameController.costumes.currentObjective(CostumeController.CostumeMode.Stamps);
		stampCardLabel.text = Localization.instance.Get("You have") + " " + currentStampCard.stampCardsGot;

		// Shows the first stampsGot stamp sprites, so stampsGot 3 activates indices 0 to 2.
		for(int i = 0; i < stampLabels.Count; i++)
		{
			stampLabels[i].transform.gameObject.SetActiveRecursively(currentStampCard.stampsGot > i);
		}

		sprite_shop.gameObject.SetActiveRecursively(dailyStamp_Shop);
		sprite_visit.gameObject.SetActiveRecursively(dailyStamp_Visit);
		sprite_got100.gameObject.SetActiveRecursively(dailyStamp_Get100Coins);
	}
}
