/*
 * Runs four coin-collecting missions that share one coin counter. Coins collected through
 * CoinKiller.CoinKilled add to _coinCount by coin value. Each Update refreshes the countdown label
 * and checks every mission against that count, marking it done, opening the Missions state and
 * granting its reward. When all four are done or the end time passes, new missions are rolled, the
 * count returns to zero and the end time moves ten days ahead. Mission state goes through
 * PlayerData on start, pause, quit and every regeneration.
 */
using UnityEngine;
using System;

/// <summary>
/// Holds one mission: its reward, its objective, the coin total that completes it and whether it
/// has been completed.
/// </summary>
[System.Serializable]
public class MissionInfo
{
	
	public enum MissionReward
	{
		Instant_Extend,
		Instant_Speed,
		Instant_Giant,
		Instant_Wall,
		Instant_Shower,
		Mystery,
		
		Powerup_Wall1,
		Powerup_Wall3,
		Powerup_Slot1,
		Powerup_Slot3,
		Powerup_Puzzle5,
		Powerup_Puzzle15,
		Powerup_JPN,
		
		Plush_Odie,
		Plush_Arlene,
		Plush_Orson,
		Egg,
		
		Costume,
		
		InstantJackPot
	}
	
	/// <summary>
	/// checkMissionStatus and showMissionInfo act only on GetCoins.
	/// </summary>
	public enum MissionObjective
	{
		GetCoins
	}
	
	public MissionReward missionReward;
	public MissionObjective missionObjective;
	/// <summary>
	/// Starts false and is set once in checkMissionStatus, before the reward is granted, so each
	/// reward is given a single time. Regeneration creates new objects rather than clearing this
	/// flag.
	/// </summary>
	public bool missionAccomplished;
	public int requiredCoins;
	
	public MissionInfo(MissionReward reward, MissionObjective objective, int coins)
	{
		missionReward = reward;
		missionObjective = objective;
		requiredCoins = coins;
	}
	
	public MissionInfo() {}
}
public class MissionController : MonoBehaviour {
	public GameController gameController;
	
	public UILabel label_coinCount;
	public UILabel label_info1;
	public UILabel label_info2;
	
	/// <summary>
	/// The four tiers need 700, 2500, 7500 and 12500 coins; a slot still null after loading is
	/// filled by loadMissions.
	/// </summary>
	public MissionInfo missionEasy;
	public MissionInfo missionNormal;
	public MissionInfo missionHard;
	public MissionInfo missionExtreme;
	
	public UILabel missionDesc_Easy;
	public UILabel missionDesc_Normal;
	public UILabel missionDesc_Hard;
	public UILabel missionDesc_Extreme;
	
	public UISprite missionIcon_Easy;
	public UISprite missionIcon_Normal;
	public UISprite missionIcon_Hard;
	public UISprite missionIcon_Extreme;
	/// <summary>
	/// A single shared texture, used in place of the sprite by any tier whose reward is Costume,
	/// which only the Extreme generator picks.
	/// </summary>
	public UITexture missionIcon_ExtremeCostume;
	
	public UISprite missionStar_Easy;
	public UISprite missionStar_Normal;
	public UISprite missionStar_Hard;
	public UISprite missionStar_Extreme;
	
	/// <summary>
	/// Local clock time; once it is reached, refreshCountDown rolls a new mission set.
	/// </summary>
	public DateTime missionEndTime;
	
	// DateTime times are stored as the number of 100-nanosecond intervals that have elapsed since 12:00:00 midnight,
	//   January 1, 0001. 
	private const long TicksPerDay = TimeSpan.TicksPerDay;
	private const long TicksPerHour = TimeSpan.TicksPerHour;
	private const long TicksPerMinute = TimeSpan.TicksPerMinute;
	private const long TicksPerSecond = TimeSpan.TicksPerSecond;
	private const long TicksPerMillSec = TimeSpan.TicksPerMillisecond;
	
	/// <summary>
	/// Coins gathered since the last regeneration, counted against all four missions at once.
	/// </summary>
	private int _coinCount;
	
	void Start()
	{
		// These static events are unsubscribed in OnDestroy, so a destroyed controller is not
		// called.
		GameController.GameStateChanged += gameStateChange;
		CoinKiller.CoinKilled += CoinDestroyedEvent;
		
		loadMissions();
	}
	
	void OnDestroy()
	{
		GameController.GameStateChanged -= gameStateChange;
		CoinKiller.CoinKilled -= CoinDestroyedEvent;
	}
	
	void OnApplicationPause(bool pause)
	{
		// Saves only when pausing, not when resuming.
		if(pause == true)
		{
			saveMissions();
		}
	}
	
	public void OnApplicationQuit()
	{
		saveMissions();
	}

	void saveMissions()
	{
		// The end time and coin count are copied into PlayerData before the mission save, because
		// loadMissions reads them back from there.
		PlayerData.missionEndTime = missionEndTime;
		PlayerData.missionCoinCount = _coinCount;
		
		PlayerData.saveMissionData(this);
	}
	
	void Update()
	{
		// refreshCountDown runs first, so an expired set is replaced and the count reset to zero
		// before the checks below see it.
		refreshCountDown();
		updateMissionStatus();
	}
	
	public void CoinDestroyedEvent(CoinKiller.KillerMode killerMode, CoinController cC)
	{
		// Only collected coins count. The weights are 1, 2 and 3, and 5 for the giant coin, so a
		// Coin_3 plus a giant coin adds 8; other types add nothing.
		if( killerMode == CoinKiller.KillerMode.CollectCoin )
		{
			// Check the coin amount.
			if( cC.coinType == CoinController.CoinType.Coin_1)
				_coinCount += 1;
			if( cC.coinType == CoinController.CoinType.Coin_2)
				_coinCount += 2;
			if( cC.coinType == CoinController.CoinType.Coin_3)
				_coinCount += 3;
			if( cC.coinType == CoinController.CoinType.Coin_Giant)
				_coinCount += 5;
			
			gameStateChange();
			
			// Shown once per mission set when the count reaches 2500; generateNewMissions clears
			// the flag.
			if( _coinCount >= 2500 && !PlayerData.hasShowMissionHalfStatePopUp)
			{
				Localization l = Localization.instance;
				NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo
					(string.Empty, l.Get("missions_notice")), false);
				
				PlayerData.hasShowMissionHalfStatePopUp = true;
			}
		}
	}
	
	public void gameStateChange()
	{
		refreshUI();
	}
	
    public void updateMissionStatus()
	{
		checkMissionStatus(missionEasy);
		checkMissionStatus(missionNormal);
		checkMissionStatus(missionHard);
		checkMissionStatus(missionExtreme);
		
		// A new set is rolled only when all four tiers are accomplished, which also resets the
		// count and the end time.
		if(missionEasy.missionAccomplished && missionNormal.missionAccomplished && missionHard.missionAccomplished && missionExtreme.missionAccomplished)
		{
			// Generate new missions
			generateNewMissions();
		}
	}
	
	public void loadMissions()
	{
		// The end time and count come from PlayerData before loadMissionData fills the mission
		// slots.
		missionEndTime = PlayerData.missionEndTime;
		_coinCount = PlayerData.missionCoinCount;
		
		PlayerData.loadMissionData(this);

		bool newMissionGenerated = false;
		
		// Filling one missing slot leaves the other slots, the count and the end time as loaded;
		// the result is saved at once.
		if(missionEasy == null) { generateMission_Easy(); newMissionGenerated = true; }
		if(missionNormal == null) { generateMission_Normal(); newMissionGenerated = true; }
		if(missionHard == null) { generateMission_Hard(); newMissionGenerated = true; }
		if(missionExtreme == null) { generateMission_Extreme(); newMissionGenerated = true; }
		
		if(newMissionGenerated) { PlayerData.saveMissionData(this); }
	}
	
	void generateNewMissions()
	{
		generateMission_Easy();
		generateMission_Normal();
		generateMission_Hard();
		generateMission_Extreme();

		// Sets the deadline ten days from now, then clears the popup flag and the count, so
		// refreshUI and the save below see the new values.
		missionEndTime = DateTime.Now.AddDays(10);
		
		PlayerData.hasShowMissionHalfStatePopUp = false;
		
		_coinCount = 0;
		
		refreshUI();
		
		PlayerData.saveMissionData(this);
	}
	
	private void checkMissionStatus(MissionInfo mI)
	{
		// Runs every frame. Null and finished missions return at once, so the log, state change
		// and reward happen only on the frame the threshold is first met.
		if(mI == null){ return; }
		
		if(!mI.missionAccomplished)
		{
			if(mI.missionObjective == MissionInfo.MissionObjective.GetCoins)
			{
				// Several tiers can pass on one frame. For example, a count of 7600 completes
				// Easy, Normal and Hard together if none was done yet.
				if(_coinCount >= mI.requiredCoins)
				{
					FlurryController.LogEvent("Missions - Accomplished", "type", mI.missionObjective.ToString());
					
					// The tier is found by reference against the four fields, and is used only for
					// the difficulty that gets logged.
					if(mI == missionEasy)
					{
						FlurryController.LogEvent("Missions - Accomplished", "difficulty", "Easy");
					}else if(mI == missionNormal)
					{
						FlurryController.LogEvent("Missions - Accomplished", "difficulty", "Normal");
					}else if(mI == missionHard)
					{
						FlurryController.LogEvent("Missions - Accomplished", "difficulty", "Hard");
					}else if(mI == missionExtreme)
					{
						FlurryController.LogEvent("Missions - Accomplished", "difficulty", "Extreme");
					}else{
						FlurryController.LogEvent("Missions - Accomplished", "difficulty", "Unknown");
					}
					
					mI.missionAccomplished = true;
					
					// Skipping the state change when already in Missions keeps a second completion
					// in the same frame from setting it again.
					if(gameController.gameState != GameController.GameState.Missions)
					{
						gameController.setGameState(GameController.GameState.Missions);
					}
					
					// Power-up counters are saved right away through
					// GameController.SharedInstance.inventoryController.saveAll. The other rewards
					// spawn drops or change the pusher or the wall, with no save here.
					switch(mI.missionReward)
					{
					case MissionInfo.MissionReward.Powerup_Wall1:
						gameController.inventoryController.powerUpCount_Wall_1Min++;
						GameController.SharedInstance.inventoryController.saveAll();
						break;
					case MissionInfo.MissionReward.Powerup_Wall3:
						gameController.inventoryController.powerUpCount_Wall_3Min++;
						GameController.SharedInstance.inventoryController.saveAll();
						break;
					case MissionInfo.MissionReward.Powerup_Slot1:
						gameController.inventoryController.powerUpCount_Spare_1Min++;
						GameController.SharedInstance.inventoryController.saveAll();
						break;
					case MissionInfo.MissionReward.Powerup_Slot3:
						gameController.inventoryController.powerUpCount_Spare_3Min++;
						GameController.SharedInstance.inventoryController.saveAll();
						break;
					case MissionInfo.MissionReward.Powerup_Puzzle5:
						gameController.inventoryController.powerUpCount_Puzzles_05Min++;
						GameController.SharedInstance.inventoryController.saveAll();
						break;
					case MissionInfo.MissionReward.Powerup_Puzzle15:
						gameController.inventoryController.powerUpCount_Puzzles_15Min++;
						GameController.SharedInstance.inventoryController.saveAll();
						break;
					case MissionInfo.MissionReward.Powerup_JPN:
						gameController.inventoryController.AwardJackPotLight();
						break;
					case MissionInfo.MissionReward.Plush_Odie:
						gameController.bonusDropper.Spawn(CoinController.CoinType.Plush_Odie);
						break;
					case MissionInfo.MissionReward.Plush_Arlene:
						gameController.bonusDropper.Spawn(CoinController.CoinType.Plush_Arlene);
						break;
					case MissionInfo.MissionReward.Plush_Orson:
						gameController.bonusDropper.Spawn(CoinController.CoinType.Plush_Orson);
						break;
					case MissionInfo.MissionReward.Egg:
						gameController.bonusDropper.Spawn(CoinController.CoinType.Egg);
						break;
					case MissionInfo.MissionReward.Mystery:
						gameController.bonusDropper.Spawn(CoinController.CoinType.MysteryBox);
						break;
					case MissionInfo.MissionReward.Costume:
						gameController.costumes.awardCostume(CostumeController.CostumeMode.Missions);
						break;
					case MissionInfo.MissionReward.InstantJackPot:
						gameController.inventoryController.AwardAllJackPotLights();
						break;
					case MissionInfo.MissionReward.Instant_Extend:
						gameController.pusherController.extendCount++;
						break;
					case MissionInfo.MissionReward.Instant_Giant:
						gameController.bonusDropper.Spawn(CoinController.CoinType.Coin_Giant);
						break;
					case MissionInfo.MissionReward.Instant_Shower:
						gameController.bonusDropper.Shower(20);
						break;
					case MissionInfo.MissionReward.Instant_Speed:
						gameController.pusherController.speedTime += 10f;
						break;
					case MissionInfo.MissionReward.Instant_Wall:
						gameController.wallController.addSeconds(15);
						break;
					}
				}
			}
		}
		
		return;
	}
	
	private void generateMission_Easy()
	{
		// The integer Range excludes 4, giving 0 to 3, which picks one of four equally likely
		// 700-coin rewards.
		int rad = UnityEngine.Random.Range(0, 4);
		
		if(rad == 0) { missionEasy = new MissionInfo(MissionInfo.MissionReward.Instant_Extend, MissionInfo.MissionObjective.GetCoins, 700); }
		if(rad == 1) { missionEasy = new MissionInfo(MissionInfo.MissionReward.Instant_Giant, MissionInfo.MissionObjective.GetCoins, 700); }
		if(rad == 2) { missionEasy = new MissionInfo(MissionInfo.MissionReward.Instant_Shower, MissionInfo.MissionObjective.GetCoins, 700); }
		if(rad == 3) { missionEasy = new MissionInfo(MissionInfo.MissionReward.Instant_Speed, MissionInfo.MissionObjective.GetCoins, 700); }
	}
	
	private void generateMission_Normal()
	{
		// 0 to 2 picks one of three 2500-coin rewards.
		int rad = UnityEngine.Random.Range(0, 3);
		
		if(rad == 0) { missionNormal = new MissionInfo(MissionInfo.MissionReward.Instant_Wall, MissionInfo.MissionObjective.GetCoins, 2500); }
		if(rad == 1) { missionNormal = new MissionInfo(MissionInfo.MissionReward.Mystery, MissionInfo.MissionObjective.GetCoins, 2500); }
		if(rad == 2) { missionNormal = new MissionInfo(MissionInfo.MissionReward.Egg, MissionInfo.MissionObjective.GetCoins, 2500); }
	}
	
	private void generateMission_Hard()
	{
		// 0 to 2 picks one of three 7500-coin plush rewards.
		int rad = UnityEngine.Random.Range(0, 3);
		
		if(rad == 0) { missionHard = new MissionInfo(MissionInfo.MissionReward.Plush_Odie, MissionInfo.MissionObjective.GetCoins, 7500); }
		if(rad == 1) { missionHard = new MissionInfo(MissionInfo.MissionReward.Plush_Arlene, MissionInfo.MissionObjective.GetCoins, 7500); }
		if(rad == 2) { missionHard = new MissionInfo(MissionInfo.MissionReward.Plush_Orson, MissionInfo.MissionObjective.GetCoins, 7500); }
	}
	
	private void generateMission_Extreme()
	{
		// The first Extreme mission ever generated is always Costume. After that, Costume is a
		// third option only while currentObjectiveIndex is not -1; with -1, Range(0, 2) picks
		// Wall1 or Slot1.
		if(PlayerData.hasGeneratedCostumeMissionOnce)
		{
			int rad = UnityEngine.Random.Range(0, gameController.costumes.currentObjectiveIndex(CostumeController.CostumeMode.Missions) == -1 ? 2 : 3);
			
			if(rad == 0) { missionExtreme = new MissionInfo(MissionInfo.MissionReward.Powerup_Wall1, MissionInfo.MissionObjective.GetCoins, 12500); }
			if(rad == 1) { missionExtreme = new MissionInfo(MissionInfo.MissionReward.Powerup_Slot1, MissionInfo.MissionObjective.GetCoins, 12500); }
			if(rad == 2) { missionExtreme = new MissionInfo(MissionInfo.MissionReward.Costume, MissionInfo.MissionObjective.GetCoins, 12500); }
		}else{
			missionExtreme = new MissionInfo(MissionInfo.MissionReward.Costume, MissionInfo.MissionObjective.GetCoins, 12500);
			PlayerData.hasGeneratedCostumeMissionOnce = true;
		}
	}
	
	/// <summary>
	/// Rewrites the coin label and all four tiers from the current state. "d4" pads the count to at
	/// least four digits, so 42 shows as 0042 and 12500 stays 12500.
	/// </summary>
	private void refreshUI()
	{
		// We need to refresh the values for the UI
		label_coinCount.text = _coinCount.ToString("d4");
		
		showMissionInfo(missionEasy, missionDesc_Easy, missionIcon_Easy, missionStar_Easy);
		showMissionInfo(missionNormal, missionDesc_Normal, missionIcon_Normal, missionStar_Normal);
		showMissionInfo(missionHard, missionDesc_Hard, missionIcon_Hard, missionStar_Hard);
		showMissionInfo(missionExtreme, missionDesc_Extreme, missionIcon_Extreme, missionStar_Extreme);		
	}
	
	/// <summary>
	/// A Costume reward shows the shared costume texture. With no costume objective left (index
	/// -1), the tier shows a fixed "coming soon" text, hides the star, texture and sprite, and
	/// returns early. For Costume with an objective, sprite.enabled is left as it was.
	/// </summary>
	private void showMissionInfo(MissionInfo mI, UILabel label, UISprite sprite, UISprite star)
	{
		if(mI == null) { return; }
		
		if(mI.missionReward == MissionInfo.MissionReward.Costume)
		{
			missionIcon_ExtremeCostume.enabled = true;
			if(gameController.costumes.currentObjectiveIndex(CostumeController.CostumeMode.Missions) == -1)
			{
				star.enabled = false;
				label.text = "coming\r\nsoon!";
				
				missionIcon_ExtremeCostume.enabled = false;
				sprite.enabled = false;
				return;
			}
		}else{
			missionIcon_ExtremeCostume.enabled = false;
			sprite.enabled = true;
		}
		
		// The star marks completion. Unfinished text is a localization key built from the coin
		// total, so 700 gives "get 700 coins".
		star.enabled = mI.missionAccomplished;
		Localization l = Localization.instance;
		if(mI.missionAccomplished)
		{
			label.text = l.Get("mission completed!");
		}else{
			switch(mI.missionObjective)
			{
			case MissionInfo.MissionObjective.GetCoins:
				label.text = l.Get("get " + mI.requiredCoins + " coins");
				break;
			}
		}
		
		switch(mI.missionReward)
		{
		case MissionInfo.MissionReward.Powerup_Wall1:		sprite.spriteName = "UI_Icon_Powerup_Wall_1min";						break;
		case MissionInfo.MissionReward.Powerup_Wall3:		sprite.spriteName = "UI_Icon_Powerup_Wall_3min";						break;
		case MissionInfo.MissionReward.Powerup_Slot1:		sprite.spriteName = "UI_Icon_SpareSlot_1min";						break;
		case MissionInfo.MissionReward.Powerup_Slot3:		sprite.spriteName = "UI_Icon_SpareSlot_3min";						break;
		case MissionInfo.MissionReward.Powerup_Puzzle5:		sprite.spriteName = "UI_Icon_Powerup_Puzzle_5min";					break;
		case MissionInfo.MissionReward.Powerup_Puzzle15:	sprite.spriteName = "UI_Icon_Powerup_Puzzle_15min";					break;
		case MissionInfo.MissionReward.Powerup_JPN:			sprite.spriteName = "UI_Icon_Powerup_JackpotNumber";
			break;
		case MissionInfo.MissionReward.Plush_Odie:			sprite.spriteName = "UI_Icon_Odie";									break;
		case MissionInfo.MissionReward.Plush_Arlene:		sprite.spriteName = "UI_Icon_Arlene";								break;
		case MissionInfo.MissionReward.Plush_Orson:			sprite.spriteName = "UI_Icon_Orson";									break;
		case MissionInfo.MissionReward.Costume:
			// The costume texture is loaded from Resources using the spriteIndex of the current
			// Missions objective.
			missionIcon_ExtremeCostume.material.mainTexture = Resources.Load("Costume/UI_Costume_" + gameController.costumes.currentObjective(CostumeController.CostumeMode.Missions).spriteIndex) as Texture;
			
			break;
		
		case MissionInfo.MissionReward.InstantJackPot:		sprite.spriteName = "UI_Icon_Item";									break;
		case MissionInfo.MissionReward.Egg:					sprite.spriteName = "UI_Icon_Powerup_Puzzle";						break;
		
		case MissionInfo.MissionReward.Instant_Extend:		sprite.spriteName = "UI_Icon_Powerup_PusherExtend";					break;
		case MissionInfo.MissionReward.Instant_Giant:		sprite.spriteName = "UI_Icon_Powerup_GiantCoin";						break;
		case MissionInfo.MissionReward.Instant_Shower:		sprite.spriteName = "UI_Icon_Powerup_CoinShower";					break;
		case MissionInfo.MissionReward.Instant_Speed:		sprite.spriteName = "UI_Icon_Powerup_PusherSpeedUp";					break;
		case MissionInfo.MissionReward.Instant_Wall:		sprite.spriteName = "UI_Icon_Powerup_Wall";							break;
		case MissionInfo.MissionReward.Mystery:				sprite.spriteName = "UI_Icon_MysteryBox";							break;
		}
		
	}
	
	/// <summary>
	/// Returns only the largest non-zero unit. Each division is long division, truncated toward
	/// zero before Floor sees it, so 1 day 2 hours 3 minutes gives 1 plus the localized days text.
	/// Past the end time every unit is zero or negative, so the seconds branch is taken.
	/// </summary>
	public string getMissionTimeLeftText()
	{
		DateTime now = DateTime.Now;
		
		long diff = missionEndTime.Ticks - now.Ticks;
		
		double days = Math.Floor((double) (diff/ TicksPerDay));
		diff -= (long) (days * TicksPerDay);
		
		double hours = Math.Floor((double) (diff/ TicksPerHour));
		diff -= (long) (hours * TicksPerHour);
		
		double minutes = Math.Floor((double) (diff/ TicksPerMinute));
		diff -= (long) (minutes * TicksPerMinute);
		
		double seconds = Math.Floor((double) (diff/ TicksPerSecond));
		diff -= (long) (seconds * TicksPerSecond);

		Localization l = Localization.instance;
		
		if(days >= 1){
			return (int)days + l.Get("days");
		}else if(hours >= 1){
			return (int)hours + l.Get("hours");
		}else if(minutes >= 1){
			return (int)minutes + l.Get("minutes");
		}else{
			return (int)seconds + l.Get("seconds");
		}
	}

	/// <summary>
	/// Uses the same split as getMissionTimeLeftText, but writes all four units to label_info1
	/// every frame, such as 9, 23, 59 and 59 with their localized unit texts. The regeneration
	/// below moves the end time ten days ahead, so it fires once per expiry.
	/// </summary>
	private void refreshCountDown()
	{
		DateTime now = DateTime.Now;
		
		long diff = missionEndTime.Ticks - now.Ticks;
		
		double days = Math.Floor((double) (diff/ TicksPerDay));
		diff -= (long) (days * TicksPerDay);
		
		double hours = Math.Floor((double) (diff/ TicksPerHour));
		diff -= (long) (hours * TicksPerHour);
		
		double minutes = Math.Floor((double) (diff/ TicksPerMinute));
		diff -= (long) (minutes * TicksPerMinute);
		
		double seconds = Math.Floor((double) (diff/ TicksPerSecond));
		diff -= (long) (seconds * TicksPerSecond);

		Localization l = Localization.instance;
		
		label_info1.text = (int)days + l.Get("days") + " " + (int)hours + l.Get("hours") + " " + (int)minutes + l.Get("minutes") + " " + (int)seconds + l.Get("seconds");
		
		// Check to see if the end of day is right!
		if( missionEndTime <= now )
		{
			generateNewMissions();
		}
	}
}
