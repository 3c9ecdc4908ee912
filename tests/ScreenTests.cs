using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// jobs.md 10-18: the screens (missions, dolls, shop, puzzles, stamps and costumes, dress-up, items, options, language);
// then the rules they rest on
public class ScreenTests {

	// the first-start notice and the TapToDropCoin tutorial closed, today's visit stamp shown (+10 coins), the Stamp tutorial closed
	static Game Ready (Game game) {
		// "wait 6" lets the visit stamp's pop-up run out, so its coins are paid. The stamp test
		// shows the counter going from 10 to 20 across that wait, so Ready always leaves 20 coins.
		game.Run ("wait 1", "click notice_Close", "click tutorial_click", "wait 6", "click tutorial_click", "wait 1");
		return game;
	}

	// ten coins dropped and collected with their bonus coins; a tutorial or screen that opens is closed
	static void Cycle (Game game) {
		for (int i = 0; i < 10; i++) {
			// The first five coins get 0.3 seconds each after their tap, the rest a full second.
			game.Run ("tap COINSLOT", i < 5 ? "wait 0.3" : "wait 1");
		}
		// Ten Coin_1, then one Coin_2 and one Coin_3 go into the collector. A click on an object
		// that isn't shown only returns a "no active object" message, as the shop test's
		// video-offer click shows, so these closing clicks do no harm when nothing opened.
		game.Run ("push COLLECTOR Coin_1 10", "wait 0.1", "push COLLECTOR Coin_2", "push COLLECTOR Coin_3", "wait 1",
			"click tutorial_click", "wait 1", "click btn_ReturnMainGame", "wait 1");
	}

	// 10
	[Fact]
	public void MissionsShowTargetsAndAReachedOneGivesItsStarAndReward () {
		Game game = Ready (Play.Start ());
		// Open the missions screen right after Ready, before any coin has gone through the
		// collector.
		string screen = game.Run ("click btn_ShowMissions", "show");
		Assert.Contains ("state: Missions", screen);
		foreach (string target in new[] { "Easy: get 700 coins", "Normal: get 2500 coins", "Hard: get 7500 coins", "Extreme: get 12500 coins" }) {
			Assert.Contains ("missionDesc_" + target, screen);
		}
		// Mission coins count only what the collector took. Ready's 20 coins came from the stamp,
		// so the count is still zero.
		Assert.Contains ("label_coinCount: 0000", screen);
		// A set just begun shows 9d 23h left.
		Assert.StartsWith ("label_info1: 9d 23h", Play.Line (screen, "label_info1"));
		Assert.Contains ("missionIcon_Easy UI_Icon_Powerup_", screen);
		// No star shows before any mission is reached.
		Assert.DoesNotContain ("missionStar_", screen);
		Assert.Contains ("state: MainScreen", game.Run ("click btn_ReturnMainGame", "show"));

		game.gc.missions.missionEasy.requiredCoins = 20;	// test setup: the easy target lowered from 700
		// Exactly 20 coins meet the lowered target. The game switches to the Missions screen by
		// itself, without a click.
		screen = game.Run ("push COLLECTOR Coin_1 20", "wait 1", "show");
		Assert.Contains ("state: Missions", screen);
		Assert.Contains ("missionDesc_Easy: mission completed!", screen);
		Assert.Contains ("missionStar_Easy", Play.Line (screen, "sprites"));
		Assert.Contains ("label_coinCount: 0020", screen);
		Assert.Contains ("missionIcon_Easy UI_Icon_Powerup_PusherExtend", screen);	// seed 1: the pusher extended once
		// Sampling the pusher's z every tenth of a second for ten seconds keeps the furthest point
		// it reached.
		float reach = 0;
		for (int i = 0; i < 100; i++) {
			game.Run ("wait 0.1");
			reach = Mathf.Max (reach, game.gc.pusherController.transform.position.z);
		}
		Assert.InRange (reach, 4.5f, 8f);
		Play.NoScriptThrew ();
	}

	// 11
	[Fact]
	public void DollsShowOneSpritePerPlushHeld () {
		Game game = Ready (Play.Start ());
		// With no plush held, the dolls screen has no sprites line at all.
		Assert.DoesNotContain ("sprites:", game.Run ("click btn_ShowDolls", "show"));
		game.Run ("click btn_ReturnMainGame", "push COLLECTOR Coin_1 20", "push COLLECTOR Coin_2 3", "push COLLECTOR Coin_3 3", "wait 10");
		// After these pushes and ten seconds of play, exactly one plush is on the table; Single
		// fails if there are none or several.
		CoinController.CoinType plush = game.TableItems ().Single (t => t.ToString ().StartsWith ("Plush_"));
		string screen = game.Run ("push COLLECTOR " + plush, "wait 10", "click btn_ShowDolls", "show");
		Assert.Contains ("state: Dolls", screen);
		// The sprite name is the plush's name after its six-character "Plush_" prefix, followed by
		// 1, so Plush_Name shows as sprite_Name1.
		Assert.Equal ("sprites: sprite_" + plush.ToString ().Substring (6) + "1", Play.Line (screen, "sprites"));
		Play.NoScriptThrew ();
	}

	// 12
	[Fact]
	public void TheShopShowsTheStorePricesAndAnUnpaidPurchaseGivesNothing () {
		Game game = Ready (Play.Start ());
		string screen = game.Run ("click btn_ShowStore", "show");
		Assert.Contains ("state: Store", screen);
		Assert.Contains ("shop_Coins210_1_itemName: Standard Coins Package", screen);
		Assert.Contains ("shop_Coins210_1_itemCost: $0.99", screen);
		Assert.Contains ("shop_WallBox5_13_itemName: Wall Gift Box", screen);
		Assert.Contains ("shop_WallBox5_13_itemDescription: 5 walls: each raises the side walls for 1 minute.", screen);
		Assert.Contains ("shop_BigWallPack25_17_itemCost: $14.99", screen);
		Assert.Contains ("shop_JellyBean_16_itemAmount: x5", screen);

		// Payment was not turned on, so the purchase must leave Ready's 20 coins as they are, show
		// no notice, and add no shop stamp to the card.
		screen = game.Run ("click shop_Coins2100_3", "wait 1", "click btn_ReturnMainGame", "show");
		Assert.Contains ("label_coins: 00000020", screen);
		Assert.DoesNotContain ("notice_root", screen);
		Assert.Contains ("sprites: stamp_1, sprite_visit", game.Run ("click btn_ShowStamps", "show"));

		game.Run ("click btn_ReturnMainGame", "click btn_ShowStore", "click shop_EarnFreeCoin");
		// Earn Free Coin swaps the shop panel for the offers panel.
		Assert.True (game.gc.uiOffers.activeInHierarchy);
		Assert.False (game.gc.uiShop.activeInHierarchy);
		game.Run ("click btn_OfferWall");
		Assert.Contains (Muneris.StandIn.Events, e => e.Name == "offers");
		Assert.Equal ("no active object btn_OfferVideo", game.Do ("click btn_OfferVideo"));	// no video offer is ever available
		Assert.Contains ("state: MainScreen", game.Run ("click btn_ReturnMainGame", "show"));
		Play.NoScriptThrew ();
	}

	[Theory]
	[InlineData ("shop_Coins770_2", "coins", 770)]
	[InlineData ("shop_WallBox5_13", "walls", 5)]
	[InlineData ("shop_Slot_11", "spares", 5)]
	[InlineData ("shop_JellyBean_16", "jelly beans", 5)]
	public void APaidPurchaseGivesTheGoodsTheNoticeAndTheShopStamp (string item, string goods, int amount) {
		Game game = Ready (Play.Start ());
		InventoryController inventory = game.gc.inventoryController;
		// Picks the counter that matches the goods: coins, the one-minute walls, the one-minute
		// spares, or else the jackpot numbers.
		Func<int> count = () => goods == "coins" ? game.gc.coinsAvailable : goods == "walls" ? inventory.powerUpCount_Wall_1Min
			: goods == "spares" ? inventory.powerUpCount_Spare_1Min : inventory.powerUpCount_JackPotNumber;
		int before = count ();
		Muneris.StandIn.SetPaid (true);
		string screen = game.Run ("click btn_ShowStore", "click " + item, "wait 1", "show");
		Assert.Equal (before + amount, count ());
		Assert.Contains ("uiL_Title: Hurray", screen);
		// The pattern allows one or two spaces between the slash and the amount.
		Assert.Matches ("You have received /  ?" + amount + " ", screen);
		Assert.True (game.gc.stamps.dailyStamp_Shop);
		// "wait 6" lets the shop stamp's pop-up finish before the stamp card is opened.
		screen = game.Run ("click notice_Close", "click btn_ReturnMainGame", "wait 6", "click btn_ShowStamps", "show");
		Assert.Contains ("sprites: stamp_1, stamp_2, sprite_shop, sprite_visit", screen);
		Play.NoScriptThrew ();
	}

	// 13
	[Fact]
	public void PuzzlesComeFromEggsShowTheirValueAndSell () {
		Game game = Ready (Play.Start ());
		game.Run ("push COLLECTOR Coin_1 20", "push COLLECTOR Coin_2 3", "wait 5");	// level 2: an egg (and the Puzzle tutorial, closing by itself)
		// An egg in the collector shows the get-puzzle pop-up within half a second.
		string screen = game.Run ("push COLLECTOR Egg", "wait 0.5", "show");
		Assert.Contains ("popup: go_GetPuzzle", screen);
		screen = game.Run ("wait 5", "click btn_ShowCollections", "show");
		Assert.Contains ("state: Collections", screen);
		Assert.Matches ("label_PuzzleName: (Odie|Arlene|Orson) Puzzle", screen);
		Assert.Contains ("label_PuzzleIndex: 01/01", screen);
		// A puzzle with one piece sells for 1, and the sprites line holds that one piece.
		Assert.Contains ("label_PuzzleSellValue: 00001", screen);
		Assert.Single (Play.Line (screen, "sprites").Split (','));
		int coins = game.gc.coinsAvailable;
		screen = game.Run ("click btn_Puzzle_Sell", "show");
		// Selling the only puzzle leaves index 0/0, no piece sprites, and exactly 1 more coin.
		Assert.Contains ("label_PuzzleIndex: 0/0", screen);
		Assert.DoesNotContain ("sprites:", screen);
		Assert.Equal (coins + 1, game.gc.coinsAvailable);
		Play.NoScriptThrew ();
	}

	// 14
	[Fact]
	public void DailyStampsGiveTheirCoinsAfterThePopUpAndShowOnTheCard () {
		Game game = Play.Start ();
		// This is like Ready but stops before the stamp pop-up has run out, so the pop-up can be
		// seen while it shows.
		game.Run ("wait 1", "click notice_Close", "click tutorial_click", "wait 1");
		string screen = game.Show ();
		Assert.Contains ("uiLabel_OneStamp: +10", screen);
		// While the pop-up shows, its ten coins are not yet counted; they arrive once it closes,
		// making 20.
		Assert.Contains ("label_coins: 00000010", screen);
		screen = game.Run ("wait 5", "show");
		Assert.DoesNotContain ("go_GetOneStamp", screen);
		Assert.Contains ("label_coins: 00000020", screen);
		game.Run ("click tutorial_click", "wait 1");
		// Rounds repeat until 100 coins have been counted for the day, which awards the got100
		// stamp.
		while (game.gc.stamps.dailyStamp_coinCount < 100) {
			Cycle (game);
		}
		int coins = game.gc.coinsAvailable;
		// This is the card's second stamp, so it pays 10 + 5 × 1 = 15.
		Assert.Contains ("uiLabel_OneStamp: +15", game.Show ());
		game.Run ("wait 5");
		Assert.Equal (coins + 15, game.gc.coinsAvailable);

		screen = game.Run ("click btn_ShowStamps", "show");
		Assert.Contains ("stampCardLabel: You have 0", screen);
		Assert.Contains ("sprites: stamp_1, stamp_2, sprite_visit, sprite_got100", screen);
		// the stamp costumes' cards needed: the one shown (x1), then those beside it; scrolled: x2 shown, x1 left, x3 right
		Func<string, string> cards = s => string.Join (" ", s.Split ('\n').Where (l => l.StartsWith ("Label_Quantity")).Select (l => l.Substring (16)));
		Assert.Equal ("x1 x2 x3", cards (screen));
		Assert.Equal ("x2 x1 x3", cards (game.Run ("click btn_Stamp_ScrollRight", "show")));
		Play.NoScriptThrew ();
	}

	// a notice closed while an event pop-up shows: the one queued behind it still gets its four seconds
	[Fact]
	public void ANoticeClosedDuringAnEventPopUpLeavesTheNextItsTime () {
		Game game = Ready (Play.Start ());
		// The card already holds the visit stamp. These are stamps 2 and 3, paying 15 and 20: 20 +
		// 15 + 20 = 55 coins in the end.
		game.gc.costumes.awardStamp ("Daily");	// two more stamps: two pop-ups, one after the other
		game.gc.costumes.awardStamp ("Daily");
		// The message opens a notice while the first pop-up shows. It is closed half a second
		// later, and after 5.5 seconds the second pop-up must still be showing.
		game.Run ("wait 1", "message text Hi Hello there", "wait 0.5", "click notice_Close", "wait 5.5");
		Assert.Equal ("uiLabel_OneStamp: +20", game.Line ("uiLabel_OneStamp"));
		game.Run ("wait 3");
		Assert.Null (game.Line ("uiLabel_OneStamp"));
		Assert.Equal ("label_coins: 00000055", game.Line ("label_coins"));
		Play.NoScriptThrew ();
	}

	// a new day's stamps are given once, though the app was killed in the background after them
	[Fact]
	public void ADaysStampsAreGivenOnceThoughTheAppIsKilled () {
		string prefs = Play.NewPrefs ();
		Ready (Play.Start (prefs)).Close ();
		// a save from yesterday, as the game writes its date
		MethodInfo encrypt = typeof (PlayerData).GetMethod ("Encrypt", BindingFlags.NonPublic | BindingFlags.Static);
		PlayerPrefs.SetString ("dailystamp_date", (string)encrypt.Invoke (null, new object[] { DateTime.Today.AddDays (-1).ToString () }));
		PlayerPrefs.Save ();
		Game game = Play.Start (prefs);
		// On the new day the rating prompt comes first. The visit stamp is then the card's second
		// stamp, paying 15.
		Assert.Contains ("uiLabel_OneStamp: +15", game.Run ("wait 1", "click rating_AskLater", "wait 1", "show"));
		// This game is never closed, standing for an app killed in the background. What was saved
		// by the pause must already mark today's stamps as given.
		game.Run ("wait 5", "pause");
		Assert.DoesNotContain ("uiLabel_OneStamp", Play.Start (prefs).Run ("wait 2", "show"));
		Play.NoScriptThrew ();
	}

	// 15
	[Fact]
	public void DressUpWearsTheNextUnlockedCostumeKeptAtTheNextStart () {
		string prefs = Play.NewPrefs ();
		Game game = Ready (Play.Start (prefs));
		for (int i = 0; i < 9; i++) {
			// Ten stamps fill one card, which unlocks costume 1, as the card test checks.
			game.gc.costumes.awardStamp ("Daily");	// with today's visit, ten stamps: a card, the first stamp costume
		}
		// Sixty seconds let all nine stamp pop-ups run out before dress-up opens.
		game.Run ("wait 60");
		string screen = game.Run ("tap DRESSUP", "wait 3", "show");
		Assert.Contains ("state: DressUp", screen);
		Assert.Contains ("tutorial: tutorial_Costume", screen);
		Assert.Contains ("costume: character_0(Clone)", screen);
		// Only costumes 0 and 1 are unlocked, so scrolling right goes 0 → 1 → 0, and left goes
		// back to 1.
		Assert.Contains ("costume: character_1(Clone)", game.Run ("click tutorial_click", "wait 1", "click btn_Costume_ScrollRight", "show"));
		Assert.Contains ("costume: character_0(Clone)", game.Run ("click btn_Costume_ScrollRight", "show"));
		Assert.Contains ("costume: character_1(Clone)", game.Run ("click btn_Costume_ScrollLeft", "show"));
		Assert.Contains ("state: MainScreen", game.Run ("click btn_ReturnMainGame", "wait 3", "show"));
		game.Close ();

		game = Play.Start (prefs);
		// The costume last shown on the dress-up screen is worn at the next start.
		Assert.Equal ("character_1(Clone)", game.gc.characterController.name);
		Play.NoScriptThrew ();
	}

	// 16
	[Fact]
	public void EachItemUsedShowsItsEffectAndCount () {
		Game game = Ready (Play.Start ());
		string screen = game.Run ("click btn_UseInventoryItem_Wall1", "wait 0.5", "show");
		// Using a wall takes the count from 5 to 4. After half a second the one-minute timer reads
		// 00:59, and the first wall has risen part of the way.
		Assert.Contains ("label_Wall1: 04", screen);
		Assert.Contains ("labelTime_Walls: 00:59", screen);
		Assert.Contains ("label_desc: walls (1 min) used!", screen);
		Assert.InRange (game.gc.wallController.walls[0].position.y, -3f + 1f, -3f + 2.5f);
		screen = game.Run ("click btn_UseInventoryItem_Spare1", "wait 0.5", "show");
		Assert.Contains ("label_Spare1: 02", screen);
		Assert.Contains ("labelTime_Slots: 00:59", screen);
		screen = game.Run ("click btn_UseInventoryItem_JPN", "wait 0.5", "show");
		Assert.Contains ("label_JPN: 02", screen);
		// Using a jackpot number lights exactly one jackpot light.
		Assert.Single (game.gc.inventoryController.jackpotLights, l => l.enabled);
		// The new count is also kept in PlayerData.
		Assert.Equal (4, PlayerData.powerUpCount_Wall_1Min);
		Play.NoScriptThrew ();
	}

	// 17
	[Fact]
	public void OptionsToggleAndSaveTheirSettingsAndOpenHelpSupportPolicyAndMoreApps () {
		string prefs = Play.NewPrefs ();
		Game game = Ready (Play.Start (prefs));
		string screen = game.Run ("click btn_ShowOptions", "show");
		Assert.Contains ("uiL_BGMState: ON", screen);
		Assert.Contains ("uiL_SFXState: ON", screen);
		Assert.Contains ("uiL_NotificationState: ON", screen);
		Assert.Contains ("uiL_Version: v1.0.3", screen);
		screen = game.Run ("click btn_ToggleBGM", "click btn_ToggleSFX", "click btn_Notification", "wait 1", "show");
		Assert.Contains ("uiL_BGMState: OFF", screen);
		Assert.Contains ("uiL_SFXState: OFF", screen);
		Assert.Contains ("uiL_NotificationState: OFF", screen);
		Assert.Equal (0f, game.gc.musicController.as_BGM.volume);
		Assert.Equal (0f, GameObject.Find ("SFXController").GetComponent<SFXController> ().as_sfx.volume);
		// Each key defaults to 1 when absent, so a sum of 0 shows that all three were saved as 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("EnableBGM", 1) + PlayerPrefs.GetInt ("EnableSFX", 1) + PlayerPrefs.GetInt ("EnableNotification", 1));

		Assert.Contains ("popup: help_root", game.Run ("click btn_HelpPage", "wait 1", "show"));
		Assert.DoesNotContain ("help_root", game.Run ("click help_Close", "wait 1", "show"));
		game.Run ("click btn_Support", "click btn_PrivacyPolicy", "click btn_CrossPromotion");
		Assert.Contains (Muneris.StandIn.Events, e => e.Name == "customersupport");
		Assert.Contains (Muneris.StandIn.Events, e => e.Name == "moreapps");
		// The privacy policy opens the app config's link, which Host records in its log.
		Assert.Contains ("OpenURL: " + AppConfigController.GetCurrentAppConfig ().privacyPolicyLink, Host.Log);
		game.Close ();

		game = Play.Start (prefs);
		// At the second start the rating prompt comes first and must be dismissed before the
		// options can be opened.
		screen = game.Run ("wait 1", "click rating_AskLater", "wait 1", "click btn_ShowOptions", "show");
		Assert.Contains ("uiL_BGMState: OFF", screen);
		Assert.Contains ("uiL_NotificationState: OFF", screen);
		Play.NoScriptThrew ();
	}

	// 18
	[Fact]
	public void ALanguageSwitchedShowsItsTextsAndIsKeptAtTheNextStart () {
		string prefs = Play.NewPrefs ();
		Game game = Ready (Play.Start (prefs));
		string screen = game.Run ("click btn_ShowOptions", "click lang_Japanese", "show");
		// The option labels change language at once, and the choice is saved under PlayerLanguage.
		Assert.Contains ("uiL_BGMState: オン", screen);
		Assert.Equal ("Japanese", PlayerPrefs.GetString ("PlayerLanguage"));
		Assert.Contains ("shop_Coins210_1_itemName: スタンダードコインパック", game.Run ("click btn_ReturnMainGame", "click btn_ShowStore", "show"));
		game.Close ();

		game = Play.Start (prefs);
		screen = game.Run ("wait 1", "show");
		// After the restart, texts on the main screen, the mission time left and the costume
		// tutorial all come in the saved language.
		Assert.Contains ("labelType_Walls: ウォール発動！", screen);
		Assert.Contains ("labelMissionTimeLeft: 9日", screen);
		Assert.Contains ("tutorial_title: 着せ替え", game.Run ("tap DRESSUP", "wait 3", "show"));
		Play.NoScriptThrew ();
	}

	// the rules: a mission reached exactly at its target (and the half-way notice there, once)
	[Fact]
	public void AMissionIsReachedExactlyAtItsTargetWithTheNoticeOnce () {
		string prefs = Play.NewPrefs ();
		Ready (Play.Start (prefs)).Close ();
		// This is set between runs, so the next start begins with 2499 mission coins. That is past
		// Easy's 700 and one short of Normal's 2500.
		PlayerData.missionCoinCount = 2499;	// a save where 2499 coins were collected for these missions
		Game game = Play.Start (prefs);
		game.Run ("wait 1", "click rating_AskLater", "wait 1", "click btn_ReturnMainGame", "wait 1");
		Assert.True (game.gc.missions.missionEasy.missionAccomplished);
		Assert.False (game.gc.missions.missionNormal.missionAccomplished);
		// One more coin brings the count to exactly 2500, Normal's target.
		string screen = game.Run ("push COLLECTOR Coin_1", "wait 1", "show");
		Assert.True (game.gc.missions.missionNormal.missionAccomplished);
		Assert.Contains ("missionDesc_Normal: mission completed!", screen);
		Assert.Contains ("uiL_Desc: You're doing great!", screen);
		// The next coin, at 2501, must not bring the notice back, and Hard's 7500 is still far
		// off.
		screen = game.Run ("click notice_Close", "wait 1", "push COLLECTOR Coin_1", "wait 1", "show");
		Assert.DoesNotContain ("notice_root", screen);
		Assert.False (game.gc.missions.missionHard.missionAccomplished);
		Play.NoScriptThrew ();
	}

	// the set renewed when all four are done, or when time is up
	[Fact]
	public void MissionsRenewWhenAllAreDoneOrTimeIsUp () {
		string prefs = Play.NewPrefs ();
		Game game = Ready (Play.Start (prefs));
		MissionController missions = game.gc.missions;
		int target = 1;
		foreach (MissionInfo mission in new[] { missions.missionEasy, missions.missionNormal, missions.missionHard, missions.missionExtreme }) {
			mission.requiredCoins = target++;	// test setup: targets 1..4
		}
		// Three coins reach targets 1, 2 and 3. The fourth completes the whole set.
		game.Run ("push COLLECTOR Coin_1 3", "wait 1");
		Assert.True (missions.missionHard.missionAccomplished);
		string screen = game.Run ("push COLLECTOR Coin_1", "wait 1", "show");
		// With all four done, the set renews: the count goes back to zero and the targets back to
		// 700 through 12500, none of them reached.
		Assert.Contains ("label_coinCount: 0000", screen);
		Assert.Contains ("missionDesc_Easy: get 700 coins", screen);
		Assert.Equal (12500, missions.missionExtreme.requiredCoins);
		Assert.False (missions.missionExtreme.missionAccomplished);
		game.Close ();

		// With the end time five seconds past, the next start renews the set. The 100 saved coins
		// are cleared, and a full 9d 23h is shown again.
		PlayerData.missionEndTime = DateTime.Now.AddSeconds (-5);	// a save from ten days ago: its missions' time is up
		PlayerData.missionCoinCount = 100;
		game = Play.Start (prefs);
		screen = game.Run ("wait 1", "click rating_AskLater", "wait 1", "click btn_ShowMissions", "show");
		Assert.Contains ("label_coinCount: 0000", screen);
		Assert.StartsWith ("label_info1: 9d 23h", Play.Line (screen, "label_info1"));
		Play.NoScriptThrew ();
		game.Close ();

		PlayerData.missionEndTime = DateTime.Now.AddHours (30);	// a save whose missions end in a day and six hours
		screen = Play.Start (prefs).Run ("wait 1", "show");
		// With 30 hours left, the label shows only the whole day.
		Assert.Equal ("labelMissionTimeLeft: 1d", Play.Line (screen, "labelMissionTimeLeft"));
		Play.NoScriptThrew ();
	}

	// a puzzle holding that many pieces, as a save holds it
	static void HoldPuzzle (Game game, int pieces) {
		PuzzleData puzzle = new PuzzleData { puzzleAtlas = game.gc.puzzleController.puzzleAtlases[0] };
		// The first N piece positions are set in this order through reflection on the has… fields.
		foreach (string piece in new[] { "TL", "TM", "TR", "ML", "MM", "MR", "BL", "BM", "BR" }.Take (pieces)) {
			typeof (PuzzleData).GetField ("has" + piece).SetValue (puzzle, true);
		}
		// The puzzle is added straight to the controller's list, the way a loaded save would hold
		// it.
		game.gc.puzzleController.puzzles.Add (puzzle);
	}

	// the puzzle value: 1 for a piece, doubling for each more
	[Theory]
	[InlineData (1, "00001")]
	[InlineData (2, "00002")]
	[InlineData (5, "00016")]
	[InlineData (9, "00256")]
	public void APuzzleDoublesInValueWithEachPiece (int pieces, string value) {
		// The value is 2^(pieces − 1): 1 piece gives 1, 5 give 16, and 9 give 256.
		Game game = Ready (Play.Start ());
		HoldPuzzle (game, pieces);
		string screen = game.Run ("click btn_ShowCollections", "click btn_Puzzle_ScrollLeft", "show");
		Assert.Contains ("label_PuzzleSellValue: " + value, screen);
		Assert.Equal (pieces, Play.Line (screen, "sprites").Split (',').Length);
	}

	// with every puzzle complete an egg starts a new one; scroll; the last puzzle sold, then the only one, then none
	[Fact]
	public void ACompletePuzzleMakesTheEggStartANewOneAndTheLastOneSells () {
		Game game = Ready (Play.Start ());
		HoldPuzzle (game, 9);
		// The one held puzzle is complete, so the new piece starts a second puzzle.
		game.gc.puzzleController.addRandomPuzzlePiece ();	// what an egg gives
		string screen = game.Run ("click btn_ShowCollections", "click btn_Puzzle_ScrollLeft", "show");
		Assert.Contains ("label_PuzzleIndex: 01/02", screen);
		screen = game.Run ("click btn_Puzzle_ScrollRight", "click btn_Puzzle_ScrollRight", "show");
		Assert.Contains ("label_PuzzleIndex: 02/02", screen);
		Assert.Contains ("label_PuzzleSellValue: 00001", screen);
		int coins = game.gc.coinsAvailable;
		screen = game.Run ("click btn_Puzzle_Sell", "show");
		Assert.Contains ("label_PuzzleIndex: 01/01", screen);
		Assert.Contains ("label_PuzzleSellValue: 00256", screen);
		// The second sell takes the last puzzle and the third finds none. In all the coins rise by
		// 1 + 256.
		screen = game.Run ("click btn_Puzzle_Sell", "click btn_Puzzle_Sell", "show");
		Assert.Contains ("label_PuzzleIndex: 0/0", screen);
		Assert.Equal (coins + 1 + 256, game.gc.coinsAvailable);
		Play.NoScriptThrew ();
	}

	// ten stamps make a card; the costume unlocks at its count of cards (1 for the first, 2 for the second); each pop-up pays
	[Fact]
	public void TenStampsMakeACardAndEnoughCardsUnlockTheCostume () {
		Game game = Ready (Play.Start ());
		CostumeController costumes = game.gc.costumes;
		int coins = game.gc.coinsAvailable;
		// The count starts at 2 because Ready's visit stamp was stamp 1.
		for (int i = 2; i <= 30; i++) {
			costumes.awardStamp ("Daily");
			// The first card (stamp 10) unlocks costume 1. Costume 2 needs two more cards, so it
			// unlocks at stamp 30.
			Assert.Equal (i >= 10, costumes.costumeInfo[1].unlocked);
			Assert.Equal (i >= 30, costumes.costumeInfo[2].unlocked);
		}
		Assert.Equal (0, costumes.costumeInfo[2].stampsGot);
		Assert.Equal (2, costumes.costumeInfo[2].stampCardsGot);
		// Two hundred seconds let every one of the 29 pop-ups pay.
		game.Run ("wait 200");
		// stamps 2..10 of the first card, then 1..10 of the second and the third: 10 + 5 per stamp already on the card
		Assert.Equal (coins + 325 - 10 + 2 * 325, game.gc.coinsAvailable);
		Assert.DoesNotContain ("go_Get", game.Show ());
		string screen = game.Run ("click btn_ShowStamps", "show");
		Assert.Contains ("stampCardLabel: You have 0", screen);
		// Each card completed empties the card, so no stamp shows.
		Assert.DoesNotContain ("stamp_1", screen);
		Play.NoScriptThrew ();
	}

	// a costume whose cards needed were lowered below those held unlocks at the next card
	[Fact]
	public void ACostumeNeedingFewerCardsThanHeldUnlocksAtTheNextCard () {
		string prefs = Play.NewPrefs ();
		Game game = Ready (Play.Start (prefs));
		CostumeController.CostumeInfo second = game.gc.costumes.costumeInfo[2];
		second.stampCardsRequired = 5;	// a save from when the second costume needed 5 cards, 3 of them held
		second.stampCardsGot = 3;
		game.Close ();
		game = Play.Start (prefs);
		game.Run ("wait 1", "click rating_AskLater", "wait 1");
		// After the restart the required count is 2 again, so it is not taken from the save, while
		// the 3 held cards are kept.
		Assert.Equal (2, game.gc.costumes.costumeInfo[2].stampCardsRequired);
		// Nineteen stamps plus the visit stamp make 20: the first card goes to costume 1 and the
		// second to costume 2, bringing it to 4 cards.
		for (int i = 1; i < 20; i++) {	// the first costume's card finished, then one for the second
			game.gc.costumes.awardStamp ("Daily");
		}
		Assert.Equal (4, game.gc.costumes.costumeInfo[2].stampCardsGot);
		Assert.True (game.gc.costumes.costumeInfo[2].unlocked);
		Play.NoScriptThrew ();
	}

	// the costume scroll skips locked costumes and wraps around both ways
	[Theory]
	[InlineData ("btn_Costume_ScrollRight", "4,0,4")]
	[InlineData ("btn_Costume_ScrollLeft", "4,0,4")]
	public void TheCostumeScrollWrapsPastLockedOnes (string button, string worn) {
		Game game = Ready (Play.Start ());
		// Costume 1 stays locked with one stamp, so only costumes 0 and 4 are unlocked, and
		// scrolling either way alternates between them.
		game.gc.costumes.awardCostume (CostumeController.CostumeMode.Missions);	// a mission's costume reward: costume 4
		game.Run ("wait 6", "tap DRESSUP", "wait 3", "click tutorial_click", "wait 1");
		foreach (string index in worn.Split (',')) {
			Assert.Contains ("costume: character_" + index + "(Clone)", game.Run ("click " + button, "show"));
		}
		Play.NoScriptThrew ();
	}
}
