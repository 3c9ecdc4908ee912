/*
 * Tests for the basics of a game, each run through a scripted Game and read back from its screen
 * text and table counts. They cover a fresh start and a saved one, dropping coins through the coin
 * slot and its refill, what the collector and the kill zone give, level-ups, and the bonus coins
 * for quick collecting.
 */
using Xunit;

// jobs.md 1-3: start a game, drop coins, collect coins
public class TableTests {

	[Fact]
	public void ANewGameStartsWithTheNoticeAndTheFirstTutorial () {
		Game game = Play.Start ();
		string screen = game.Show ();
		Assert.Contains ("state: MainScreen", screen);
		Assert.Contains ("label_level: lv 01", screen);
		// a new game has 10 coins in hand, 20 Coin_1 on the table and a jackpot of 1000.
		Assert.Contains ("label_coins: 00000010", screen);
		Assert.Contains ("label_accumulatedJackpot: 001000", screen);
		Assert.Contains ("labelMissionTimeLeft: 9d", screen);
		Assert.Contains ("uiL_Title: Notice", screen);
		Assert.Contains ("uiL_Desc: This game is for fun only.", screen);
		Assert.Contains ("tutorial: tutorial_TapToDropCoin", screen);
		Assert.DoesNotContain ("go_GetOneStamp", screen);
		Play.NoScriptThrew ();
	}

	[Fact]
	public void ASavedGameStartsWhereItWasLeft () {
		// the same prefs are passed to both games, so the second one loads what the first one
		// saved.
		string prefs = Play.NewPrefs ();
		Game game = Play.Start (prefs);
		game.Run ("wait 1", "click notice_Close", "click tutorial_click", "wait 1", "push COLLECTOR Coin_1 20", "push COLLECTOR Coin_2 3", "wait 1");
		string before = game.Show ();
		game.Close ();

		game = Play.Start (prefs);
		string after = game.Show ();
		Assert.Contains ("label_level: lv 02", after);
		foreach (string label in new[] { "label_coins", "label_accumulatedJackpot", "table" }) {
			// coins, jackpot and the table's contents must come back exactly as they were.
			Assert.Contains (Play.Line (before, label), after);
		}
		Assert.DoesNotContain ("uiL_Title: Notice", after);
		Assert.DoesNotContain ("tutorial_TapToDropCoin", after);
		Play.NoScriptThrew ();
	}

	[Fact]
	public void TappingTheSlotDropsACoin () {
		Game game = Play.Start ();
		game.Run ("tap COINSLOT", "wait 1");
		Assert.Contains ("label_coins: 00000009", game.Show ());
		// one coin fewer in hand (10 to 9), one more on the table (20 to 21).
		Assert.Equal (21, game.Count (CoinController.CoinType.Coin_1));
		Play.NoScriptThrew ();
	}

	[Fact]
	public void TheSlotDropsFiveQuicklyThenRefillsOneASecond () {
		Game game = Play.Start ();
		for (int i = 0; i < 10; i++) {
			game.Run ("tap COINSLOT", "wait 0.25");
		}
		// in 2.8 s: the five, then the two refilled
		Assert.Contains ("label_coins: 00000003", game.Show ());
	}

	[Fact]
	public void WithNoCoinsNothingDropsAndTheCoinPromotionShowsOnce () {
		Game game = Play.Start ();
		game.Run ("click notice_Close", "wait 1");
		for (int i = 0; i < 10; i++) {
			// the 6 s pause after the fifth tap lets the refill catch up, so all ten drop: 20 + 10
			// makes 30 on the table.
			game.Run ("tap COINSLOT", "wait " + (i == 4 ? 6 : 0.3));
		}
		Assert.Equal (30, game.Count (CoinController.CoinType.Coin_1));
		// the eleventh tap, with no coins, drops nothing and brings the coin offer.
		string screen = game.Run ("wait 0.5", "tap COINSLOT", "wait 1", "show");
		Assert.Contains ("label_coins: 00000000", screen);
		Assert.Equal (30, game.Count (CoinController.CoinType.Coin_1));
		Assert.Contains ("popup: promotion_root", screen);
		Assert.Contains ("promotion_item_itemName: Standard Coins Package", screen);
		// once dismissed, the offer does not come back on the next empty tap.
		screen = game.Run ("click promotion_OK", "wait 1", "tap COINSLOT", "wait 1", "show");
		Assert.DoesNotContain ("promotion_root", screen);
		Play.NoScriptThrew ();
	}

	[Fact]
	public void CollectingACoinGivesCoinsXPAndJackpot () {
		Game game = Play.Start ();
		string screen = game.Run ("push COLLECTOR Coin_1", "wait 1", "show");
		// collecting one coin adds 1 coin and 1 to the jackpot, and the table drops from 20 to 19.
		Assert.Contains ("label_coins: 00000011", screen);
		Assert.Contains ("label_accumulatedJackpot: 001001", screen);
		Assert.Equal (19, game.Count (CoinController.CoinType.Coin_1));
		// a coin lost into the kill zone leaves the table (19 to 18) but gives nothing.
		screen = game.Run ("push KILL_L Coin_1", "wait 1", "show");
		Assert.Contains ("label_coins: 00000011", screen);
		Assert.Equal (18, game.Count (CoinController.CoinType.Coin_1));
		Play.NoScriptThrew ();
	}

	[Fact]
	public void TwentyFiveXPMakeTheNextLevelAndDropAnEgg () {
		Game game = Play.Start ();
		game.Run ("push COLLECTOR Coin_1 20", "push COLLECTOR Coin_2 3", "wait 0.5");
		string screen = game.Show ();
		Assert.Contains ("label_level: lv 02", screen);
		Assert.Contains ("label_type: level up!", screen);
		Assert.Equal (1, game.Count (CoinController.CoinType.Egg));
		Play.NoScriptThrew ();
	}

	[Fact]
	public void FiveCoinsWithinASecondDropABonusCoinTenABiggerOne () {
		Game game = Play.Start ();
		// the 1.1 s pause is longer than the one-second window in the test's name, so the fifth
		// coin is not counted with the four before it.
		game.Run ("push COLLECTOR Coin_1 4", "wait 1.1", "push COLLECTOR Coin_1");
		Assert.Equal (1, game.Count (CoinController.CoinType.Coin_2));
		game.Run ("push COLLECTOR Coin_1 4");
		Assert.Equal (2, game.Count (CoinController.CoinType.Coin_2));
		// five more coins within the same second.
		game.Run ("push COLLECTOR Coin_1 5");
		Assert.Equal (2, game.Count (CoinController.CoinType.Coin_3));
	}
}
