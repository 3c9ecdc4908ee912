/*
 * Drives the game with scripted commands through game.Run (tap, click, key, wait, push, message,
 * pause, resume, show) and checks the screen dump, Host.Log, PlayerData and PlayerPrefs. Most
 * tests begin at Play.Start. Many first take a new prefs file from Play.NewPrefs, then start the
 * game again on the same path to check what was saved. Stub state is set or read directly:
 * Muneris.StandIn.Cargo holds the banner cargo and UtilsAndroid.Scheduled the reminders. All tests
 * but the popup10 theory end with Play.NoScriptThrew.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// jobs.md 19-28: around the table (back and quit, coins over time, rating, promotions, notices, the kept table,
// tutorials, cross-promotion, HUD); then the rules they rest on
public class AroundTableTests {

	// the first-start notice closed (the TapToDropCoin tutorial, which blocks nothing, stays, and today's stamp behind it)
	static Game Ready (Game game) {
		game.Run ("wait 1", "click notice_Close", "wait 1");
		return game;
	}

	// five quick drops: 10 coins → 5
	static void DropFive (Game game) {
		for (int i = 0; i < 5; i++) {
			game.Run ("tap COINSLOT", "wait 0.3");
		}
	}

	// the app in the background for that long: the save's last-played time as a save from then holds it
	static void Away (Game game, double seconds) {
		// The backdated time is set between pause and resume, so the resume is what reads it.
		game.Run ("pause");
		PlayerData.lastDateTimePlayed = DateTime.Now.AddSeconds (-seconds);
		game.Run ("resume");
	}

	// 19
	[Fact]
	public void BackClosesWhatIsOpenFirstThenAsksToQuitAndQuitSaves () {
		string prefs = Play.NewPrefs ();
		Game game = Ready (Play.Start (prefs));
		// One drop takes the coins from 10 to 9, the count that is checked again after the
		// restart.
		game.Run ("tap COINSLOT", "wait 1");
		Assert.Contains ("popup: help_root", game.Run ("click btn_ShowOptions", "click btn_HelpPage", "wait 1", "show"));
		// Escape closes only the help page and leaves the Options state it was opened from.
		string screen = game.Run ("key Escape", "wait 1", "show");
		Assert.Contains ("state: Options", screen);
		Assert.DoesNotContain ("help_root", screen);
		Assert.Contains ("state: MainScreen", game.Run ("key Escape", "show"));
		// Escape on the chest panel goes back to Collections, and a second Escape goes to the main
		// screen.
		screen = game.Run ("click btn_ShowCollections", "click btn_ShowChestPanel", "key Escape", "show");
		Assert.Contains ("state: Collections", screen);
		Assert.Contains ("state: MainScreen", game.Run ("key Escape", "show"));

		// On the main screen Escape opens the quit dialog, and a further Escape closes it, as No
		// does.
		screen = game.Run ("key Escape", "wait 1", "show");
		Assert.Contains ("popup: quit_root", screen);
		Assert.Contains ("uiL_Title: Quit Game", screen);
		Assert.DoesNotContain ("quit_root", game.Run ("key Escape", "wait 1", "show"));
		game.Run ("key Escape", "wait 1", "click quit_No", "wait 1");
		Assert.DoesNotContain ("quit_root", game.Show ());
		Assert.Contains ("popup: quit_root", game.Run ("key Escape", "wait 1", "show"));

		// Yes logs and saves, so the restart on the same prefs file shows the 9 coins and the
		// table as they were.
		game.Run ("click quit_Yes", "wait 1");
		Assert.Contains ("! Prepare to quit game", Host.Log);
		Play.NoScriptThrew ();
		screen = Play.Start (prefs).Show ();
		Assert.Contains ("label_coins: 00000009", screen);
		Assert.Contains ("Coin_1 x21", screen);
	}

	// 20
	[Fact]
	public void PauseSavesAndRemindsResumeGivesTheCoinsOfTheTimeAway () {
		Game game = Ready (Play.Start ());
		DropFive (game);
		// Pause saves the 5 coins and schedules one reminder: 5 missing coins × 660 s (the
		// 11-minute offline time) = 3300 s.
		game.Run ("pause");
		Assert.Equal (5, PlayerData.coinsAvailable);
		Assert.Equal (3300, Assert.Single (UtilsAndroid.Scheduled).Seconds);
		Assert.Equal ("Your coins are full again! Come back and push them in!", UtilsAndroid.Scheduled[0].Message);

		// Away for 2000 s: 2000 / 660 gives 3 whole coins, so 5 → 8, and the resume clears the
		// reminder.
		PlayerData.lastDateTimePlayed = DateTime.Now.AddSeconds (-2000);
		string screen = game.Run ("resume", "wait 1", "show");
		Assert.Empty (UtilsAndroid.Scheduled);
		Assert.Contains ("label_coins: 00000008", screen);
		Assert.Contains ("popup: offlineRegen_root", screen);
		Assert.Contains ("uiL_RegenNum: 3", screen);
		Assert.Contains ("uiLabel_offlineGen: While Offline: 11 Minutes", screen);
		Assert.Contains ("uiLabel_playingGen: While Playing: 30 Seconds", screen);
		Assert.Contains ("uiLabel_regenLimit: Regen Limit: 10 Coins", screen);

		Assert.DoesNotContain ("offlineRegen_root", game.Run ("click offlineRegen_CLOSE", "wait 1", "show"));
		// In play a coin comes every 30 s: 8 → 9, then 10 after the next 30 s; the rest of the 60
		// adds nothing past the 10-coin limit.
		Assert.Contains ("label_coins: 00000009", game.Run ("wait 30", "show"));
		Assert.Contains ("label_coins: 00000010", game.Run ("wait 60", "show"));
		Play.NoScriptThrew ();
	}

	// 21
	[Fact]
	public void TheSecondStartAsksForARatingAndRateOpensTheReviewPage () {
		string prefs = Play.NewPrefs ();
		Game game = Play.Start (prefs);
		// The first start on a new prefs file does not ask; the second one does (see the popup10
		// theory).
		Assert.DoesNotContain ("rating_root", game.Show ());
		game.Close ();
		game = Play.Start (prefs);
		Assert.Contains ("popup: rating_root", game.Run ("wait 1", "show"));
		// Rate closes the popup, opens the store page through OpenURL and marks this version
		// reviewed, which the fifth-level theory reads.
		string screen = game.Run ("click rating_Rate", "wait 1", "show");
		Assert.DoesNotContain ("rating_root", screen);
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/details?id=com.evdetor.coinpusher", Host.Log);
		Assert.Equal (1, PlayerPrefs.GetInt ("reviewed_" + AppConfigController.GetCurrentAppConfig ().version));
		Play.NoScriptThrew ();
	}

	// 22
	[Fact]
	public void APromotionShowsItsItemAndAQueuedOneFollows () {
		Game game = Ready (Play.Start (null, 19));
		game.Run (Enumerable.Repeat ("click btn_UseInventoryItem_JPN", 3).ToArray ());
		game.Run (Enumerable.Repeat ("click btn_UseInventoryItem_Wall1", 5).ToArray ());
		// The click on the emptied Wall1 opens the Wall Pack promotion, and the Jelly Beans Gift
		// Box waits behind it.
		game.Run ("push SLOT_HOLE_L Coin_1 5", "click btn_UseInventoryItem_Wall1", "wait 1");
		string screen = game.Show ();
		Assert.Contains ("popup: promotion_root", screen);
		Assert.Contains ("promotion_item_itemName: Wall Pack", screen);
		// The 40 s wait outlasts the opening during which OK only turns the popup back, so this OK
		// closes it and the queued one shows.
		game.Run ("wait 40");
		screen = game.Run ("click promotion_OK", "wait 1", "show");
		Assert.Contains ("popup: promotion_root", screen);
		Assert.Contains ("promotion_item_itemName: Jelly Beans Gift Box", screen);
		Assert.DoesNotContain ("promotion_root", game.Run ("click promotion_OK", "wait 1", "show"));
		Play.NoScriptThrew ();
	}

	// 23
	[Fact]
	public void ServerMessagesShowAsNoticesOneAfterAnother () {
		Game game = Play.Start ();
		// Without Ready the first-start notice is still up; the credits are added at once, 10 + 50
		// = 60, while their notice and the text one queue behind it.
		string screen = game.Run ("wait 1", "message credits 50 Thanks for playing", "message text Hi Hello there", "wait 1", "show");
		Assert.Contains ("label_coins: 00000060", screen);
		Assert.Contains ("uiL_Title: Notice", screen);
		screen = game.Run ("click notice_Close", "wait 1", "show");
		Assert.Contains ("uiL_Title: Hurray", screen);
		Assert.Contains ("uiL_Desc: Thanks for playing /  / You have received / 50 Coins!", screen);
		screen = game.Run ("click notice_Close", "wait 1", "show");
		Assert.Contains ("uiL_Title: Hi", screen);
		Assert.Contains ("uiL_Desc: Hello there", screen);
		Assert.DoesNotContain ("notice_root", game.Run ("click notice_Close", "wait 1", "show"));
		Assert.Equal (60, PlayerData.coinsAvailable);
		Play.NoScriptThrew ();
	}

	// a scene without the Muneris object: the callbacks are still made and registered
	[Fact]
	public void WithoutTheMunerisObjectTheCallbacksStillRegister () {
		Host.PlayerPrefsPath = Play.NewPrefs ();
		// The scene holds only this object; after one frame its callbacks must exist.
		Host.LoadScene (() => new GameObject ("MunerisCallBacks").AddComponent<MunerisCallBacks> ());
		Host.Frame ();
		Play.NoScriptThrew ();
		Assert.NotNull (MunerisCallBacks.Instance.MessageDelegate);
	}

	// 24
	[Fact]
	public void TheTableIsBackByTypeAndPlaceAfterAPauseOrAQuit () {
		string prefs = Play.NewPrefs ();
		Game game = Ready (Play.Start (prefs));
		GameObject plush = (GameObject)UnityEngine.Object.Instantiate (game.gc.bonusDropper.prefabs_Plush_Odie[1]);	// Odie's second plush on the table
		// Put under the coin container, the plush is part of the saved table; the assertion below
		// expects it at 0.00 0.00 0.00.
		plush.transform.parent = game.gc.tableState.CoinsContainer.transform;
		// Two drops and one Coin_2 into the collector, then the pause saves the table: 25 items
		// with the plush.
		game.Run ("tap COINSLOT", "wait 0.5", "tap COINSLOT", "wait 0.5", "push COLLECTOR Coin_2", "wait 1", "pause");
		List<string> table = Table (game);
		Assert.Equal (25, table.Count);
		Assert.Contains ("Plush_Odie 1 0.00 0.00 0.00", table);

		// A restart on the same file must give back the same items by type and place; the second
		// round saves on Close instead of pause.
		game = Play.Start (prefs);
		Assert.Equal (table, Table (game));
		game.Run ("push COLLECTOR Coin_1 3", "wait 1");
		table = Table (game);
		game.Close ();
		Assert.Equal (table, Table (Play.Start (prefs)));
		Play.NoScriptThrew ();
	}

	// each item on the table: its type and place
	static List<string> Table (Game game) {
		List<string> items = new List<string> ();
		// Each direct child of the container is one item's holder; its CoinController may sit on
		// it or below it.
		foreach (Transform holder in game.gc.tableState.CoinsContainer.transform) {
			CoinController item = holder.GetComponentInChildren<CoinController> ();
			Vector3 p = item.transform.position;
			// Plushes add plushIndex, so two plushes of one type stay apart; two decimals are all
			// the comparison looks at.
			items.Add (item.coinType + (item.coinType.ToString ().StartsWith ("Plush_") ? " " + item.plushIndex : "") + " " + p.x.ToString ("F2") + " " + p.y.ToString ("F2") + " " + p.z.ToString ("F2"));
		}
		// Sorted, so the comparison does not depend on the container's child order.
		items.Sort ();
		return items;
	}

	// 25
	[Fact]
	public void TutorialsShowOnceOneAtATimeAndBlockTheButtons () {
		string prefs = Play.NewPrefs ();
		Game game = Play.Start (prefs);
		// The TapToDropCoin tutorial blocks nothing: the tap still drops a coin (10 → 9) and
		// Missions still opens.
		string screen = game.Run ("wait 1", "click notice_Close", "tap COINSLOT", "wait 1", "show");
		Assert.Contains ("tutorial: tutorial_TapToDropCoin", screen);
		Assert.Contains ("label_coins: 00000009", screen);
		Assert.Equal (21, game.Count (CoinController.CoinType.Coin_1));
		Assert.Contains ("state: Missions", game.Run ("click btn_ShowMissions", "show"));
		game.Run ("click btn_ReturnMainGame", "click tutorial_click", "wait 7");
		// the daily stamp's tutorial
		Assert.Contains ("tutorial: tutorial_Stamp", game.Show ());
		// a level's egg while it is open: its tutorial waits; the buttons and the slot blocked
		game.Run ("push COLLECTOR Coin_1 21", "push COLLECTOR Coin_2", "push COLLECTOR Coin_3", "wait 1");
		screen = game.Run ("click btn_ShowMissions", "tap COINSLOT", "wait 1", "show");
		// Pushing all 21 Coin_1, a Coin_2 and a Coin_3 into the collector is what brings level 2
		// and the egg here.
		Assert.Contains ("label_level: lv 02", screen);
		Assert.Equal (1, game.Count (CoinController.CoinType.Egg));
		Assert.DoesNotContain ("tutorial_Puzzle", screen);
		Assert.Contains ("state: MainScreen", screen);
		Assert.Contains ("label_coins: 00000045", screen);
		Assert.Equal (0, game.Count (CoinController.CoinType.Coin_1));

		// closed: the egg's tutorial follows, and the 25th coin's plush brings the Doll tutorial after it
		game.Run ("click tutorial_click", "wait 1", "push COLLECTOR Coin_2", "push COLLECTOR Coin_3", "wait 1");
		Assert.Contains ("tutorial: tutorial_Puzzle", game.Show ());
		// the egg's tutorial, which would close by itself, tapped closed: the Doll tutorial keeps its own four seconds
		Assert.Contains ("tutorial: tutorial_Doll", game.Run ("click tutorial_click", "wait 3.5", "show"));
		// The Doll tutorial's four seconds run from the tap: it still shows at 3.5 s and is gone
		// by 5.5 s.
		Assert.DoesNotContain ("tutorial:", game.Run ("wait 2", "show"));
		game.Close ();

		// On a restart none of the tutorials comes back; AskLater clears the rating popup that a
		// second start brings.
		screen = Play.Start (prefs).Run ("wait 1", "click rating_AskLater", "wait 8", "show");
		Assert.DoesNotContain ("tutorial:", screen);
		Play.NoScriptThrew ();
	}

	// 26
	[Fact]
	public void TheCrossPromotionShowsACargoBannerAndOpensItsApp () {
		// A unique temp file, so the cargo can point at it by its file URI.
		string image = Path.Combine (Path.GetTempPath (), "banner-" + Guid.NewGuid () + ".png");
		File.WriteAllBytes (image, Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR4nGP4z8AAQQxwFgBB0gX7h/C5SAAAAABJRU5ErkJggg=="));
		Game game = Ready (Play.Start ());
		// The cargo's envar value is a JSON string whose advBanner entry gives the app link and
		// the image address.
		Muneris.StandIn.Cargo["envar"] = "{\"advBanner\": {\"b1\": {\"url\": \"https://example.com/app\", \"imgUrl\": \"" + new Uri (image).AbsoluteUri + "\"}}}";
		M2Wrapper.LoadAdvBanner ();
		CrossPromoteViewController.ShowCrossPromotePopUp ();
		Assert.Contains ("popup: crossPromote_root", game.Run ("wait 1", "show"));
		Assert.Null (GameObject.Find ("go_LoadingIcon"));
		// Once loaded, the loading icon is gone and the texture has the 3 × 2 size the assertion
		// checks.
		Assert.NotNull (GameObject.Find ("go_Ad"));
		Texture shown = GameObject.Find ("uit_AppIcon").GetComponent<UITexture> ().material.mainTexture;
		Assert.Equal (new[] { 3, 2 }, new[] { shown.width, shown.height });

		// Clicking the app closes the popup and opens the banner's url.
		Assert.DoesNotContain ("crossPromote_root", game.Run ("click crossPromote_App", "wait 1", "show"));
		Assert.Contains ("OpenURL: https://example.com/app", Host.Log);
		Play.NoScriptThrew ();
	}

	// 28
	[Fact]
	public void TheHudShowsTheFrameRateAndTheTitleStartsTheGame () {
		Game game = Play.Start ();
		Assert.Contains ("label_FPS: 30.00 FPS", game.Run ("wait 1", "show"));
		// The last GUI label is a countdown whose fields may be negative.
		Assert.Matches (@"^-?\d+ Days, -?\d+ Hours, -?\d+ Minutes, -?\d+ Seconds til launch\.$", Host.LastGUILabel);
		// In MainScreen the title button is not on screen, so the tap is refused; in Title it
		// shows, and tapping it goes to MainScreen and hides it.
		Assert.Equal ("TITLE_START is not on the screen", game.Run ("tap TITLE_START"));
		game.gc.setGameState (GameController.GameState.Title);
		Assert.Contains ("state: Title", game.Run ("wait 1", "show"));
		Assert.True (game.gc.uiTitle.activeSelf);
		Assert.Contains ("state: MainScreen", game.Run ("tap TITLE_START", "wait 1", "show"));
		Assert.False (game.gc.uiTitle.activeSelf);
		Play.NoScriptThrew ();
	}

	// the rules: offline coins, up to the maximum, twice as fast when bought
	[Theory]
	[InlineData (2000, true, "00000010", "5")]
	[InlineData (100000, false, "00000010", "5")]
	[InlineData (600, false, "00000005", null)]
	public void OfflineCoinsAreCappedAndTwiceAsFastWhenBought (int secondsAway, bool bought, string coins, string regenerated) {
		// From 5 coins: 2000 s bought, at 330 s a coin, gives 6, capped at the 10-coin limit so 5
		// come; 100000 s unbought caps the same way; 600 s is under one 660 s coin, so nothing
		// comes and no popup shows.
		string prefs = Play.NewPrefs ();
		Host.PlayerPrefsPath = prefs;
		PlayerData.hasBoughtReduceGenCoinTime = bought;
		Game game = Ready (Play.Start (prefs));
		DropFive (game);
		Away (game, secondsAway);
		string screen = game.Run ("wait 0.5", "show");
		Assert.Contains ("label_coins: " + coins, screen);
		// A null expected value asserts that the label is not on the screen at all.
		Assert.Equal (regenerated == null ? null : "uiL_RegenNum: " + regenerated, Play.Line (screen, "uiL_RegenNum"));
		if (bought) {
			Assert.Contains ("uiLabel_offlineGen: While Offline: 5.5 Minutes", screen);
			Assert.Contains ("uiLabel_playingGen: While Playing: 15 Seconds", screen);
		}
		Play.NoScriptThrew ();
	}

	[Theory]
	[InlineData (0, false)]
	[InlineData (1, true)]
	[InlineData (2, false)]
	[InlineData (9, false)]
	[InlineData (10, true)]
	[InlineData (15, false)]
	[InlineData (20, true)]
	public void TheRatingAsksOnTheSecondEleventhTwentyFirstStart (int startsBefore, bool asks) {
		// popup10 counts starts and each start adds one; of these cases, a count of 1, 10 or 20
		// before the start shows the popup, while 0, 2, 9 and 15 do not.
		string prefs = Play.NewPrefs ();
		Host.PlayerPrefsPath = prefs;
		// Saved before Play.Start, so the started game reads this count.
		PlayerPrefs.SetInt ("popup10", startsBefore);
		PlayerPrefs.Save ();
		Game game = Play.Start (prefs);
		Assert.Equal (asks, game.Run ("wait 1", "show").Contains ("popup: rating_root"));
		Assert.Equal (startsBefore + 1, PlayerPrefs.GetInt ("popup10"));
	}

	[Theory]
	[InlineData (false, true)]
	[InlineData (true, false)]
	public void TheFifthLevelAsksForARatingOnceTheTableIsQuietUnlessReviewed (bool reviewed, bool asks) {
		string prefs = Play.NewPrefs ();
		Host.PlayerPrefsPath = prefs;
		// Level 4 with 99 XP: one wall and one pushed Coin_1 reach level 5.
		PlayerData.playerLevel = 4;
		PlayerData.playerXP = 99;
		PlayerPrefs.SetInt ("reviewed_" + AppConfigController.GetCurrentAppConfig ().version, reviewed ? 1 : 0);
		PlayerPrefs.Save ();
		Game game = Ready (Play.Start (prefs));
		string screen = game.Run ("click btn_UseInventoryItem_Wall1", "push COLLECTOR Coin_1", "wait 10", "show");
		Assert.Contains ("label_level: lv 05", screen);
		Assert.DoesNotContain ("rating_root", screen);
		// No popup within 10 s of the level-up; 60 s later it shows unless reviewed_<version> is
		// 1.
		Assert.Equal (asks, game.Run ("wait 60", "show").Contains ("popup: rating_root"));
		Play.NoScriptThrew ();
	}

	[Theory]
	[InlineData ("Wall1", 5, "nextWallPromotion", "Wall Pack")]
	[InlineData ("Spare1", 3, "nextWildCardPromotion", "Spare Gift Box")]
	[InlineData ("JPN", 3, "nextJellyBeanPromotion", "Jelly Beans Gift Box")]
	public void APromotionShowsAtMostOnceInEightHours (string item, int held, string nextTime, string name) {
		string prefs = Play.NewPrefs ();
		Game game = Ready (Play.Start (prefs));
		string use = "click btn_UseInventoryItem_" + item;
		game.Run (Enumerable.Repeat (use, held).ToArray ());
		// One use past the last held item, with the label at 00, shows the promotion.
		string screen = game.Run (use, "show");
		Assert.Contains ("label_" + item + ": 00", screen);
		Assert.Contains ("popup: promotion_root", screen);
		Assert.Contains ("promotion_item_itemName: " + name, screen);
		// OK clicked inside its opening turns it back; Escape then closes it
		Assert.Contains ("popup: promotion_root", game.Run ("click promotion_OK", "wait 1", "show"));
		Assert.DoesNotContain ("promotion_root", game.Run ("key Escape", "wait 1", "show"));
		// Inside the eight hours it does not come back, in this run or after a restart.
		Assert.DoesNotContain ("promotion_root", game.Run (use, "wait 1", "show"));
		game.Close ();

		game = Play.Start (prefs);
		// AskLater clears the rating popup of this second start.
		Assert.DoesNotContain ("promotion_root", game.Run ("wait 1", "click rating_AskLater", "wait 1", use, "wait 1", "show"));
		// eight hours later, as the save holds it
		typeof (PlayerData).GetProperty (nextTime).SetValue (null, DateTime.Now.AddSeconds (-1));
		Assert.Contains ("promotion_item_itemName: " + name, game.Run (use, "wait 1", "show"));
		Play.NoScriptThrew ();
	}

	[Fact]
	public void NoticesWaitWhileTheOfflineRegenPopUpIsOpen () {
		Game game = Ready (Play.Start ());
		DropFive (game);
		Away (game, 2000);
		// The 5 credits are added at once, 8 + 5 = 13, while both notices wait for the regen
		// popup.
		string screen = game.Run ("message text Hi Hello there", "message credits 5 Sorry", "wait 1", "show");
		Assert.Contains ("popup: offlineRegen_root", screen);
		Assert.DoesNotContain ("notice_root", screen);
		Assert.Contains ("label_coins: 00000013", screen);
		// Escape closes the regen popup, and the notices then show in the order the messages came.
		screen = game.Run ("key Escape", "wait 1", "show");
		Assert.DoesNotContain ("offlineRegen_root", screen);
		Assert.Contains ("popup: notice_root", screen);
		Assert.Contains ("uiL_Title: Hi", screen);
		Assert.Contains ("uiL_Title: Hurray", game.Run ("click notice_Close", "wait 1", "show"));
		Play.NoScriptThrew ();
	}

	[Fact]
	public void WithNoBannerTheCrossPromotionStaysLoadingAndBackClosesIt () {
		Game game = Ready (Play.Start ());
		M2Wrapper.LoadAdvBanner ();
		CrossPromoteViewController.ShowCrossPromotePopUp ();
		// With no banner loaded, the popup stays on its loading icon.
		Assert.Contains ("popup: crossPromote_root", game.Run ("wait 3", "show"));
		Assert.NotNull (GameObject.Find ("go_LoadingIcon"));
		Assert.Null (GameObject.Find ("go_Ad"));
		// Escape closes only this popup and does not go on to open the quit dialog.
		string screen = game.Run ("key Escape", "wait 1", "show");
		Assert.DoesNotContain ("crossPromote_root", screen);
		Assert.DoesNotContain ("quit_root", screen);
		Play.NoScriptThrew ();
	}
}
