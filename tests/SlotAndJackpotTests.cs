/*
 * Tests for the slot machine, power-up items, plush themes and the three jackpot stages, driven
 * through a scripted Game. Each test sets up a table with a fixed seed, feeds it commands (wait,
 * click, tap, push) and reads the screen back through Line, Show and Count. Two helpers build the
 * common starting points: Table closes the opening popups, and SpunWheel goes on to open and spin
 * the jackpot wheel. The seed decides which jackpot outcome a test reaches, and every test ends by
 * checking that no game script threw.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using CoinType = CoinController.CoinType;
using SlotValue = SlotWheel.SlotValue;

// jobs.md 4-9: the slot machine, power-up items, plush themes, the jackpot wheel, the jackpot boxes and the jackpot slot
public class SlotAndJackpotTests {

	// a new game with the first notice, its tutorial, the day's stamp and the stamp tutorial closed
	static Game Table (int seed) {
		// the seed fixes the random outcomes the tests below rely on; in the wheel theory, seeds
		// 1, 2 and 3 stop the wheel on green, orange and purple.
		Game game = Play.Start (null, seed);
		// the steps run in order and each closes what the step before opened; the 8-second wait
		// gives the stamp step time to show before its tutorial is clicked away.
		game.Run ("wait 1", "click notice_Close", "click tutorial_click", "wait 8", "click tutorial_click", "wait 1");
		return game;
	}

	// two coins collected (the jackpot at 1002), the nine jackpot lights lit (a mission's reward), the jackpot wheel spun to its end
	static Game SpunWheel (int seed) {
		Game game = Table (seed);
		// the table starts with 20 Coin_1 and the jackpot at 1000, so collecting two leaves 18 on
		// the table and the jackpot at 1002; payout checks later add their prize to that 18.
		game.Run ("push COLLECTOR Coin_1 2", "wait 1");
		game.gc.inventoryController.AwardAllJackPotLights ();
		// the wheel is tapped once the lights have opened it; the 21 s let it stop, and the 3.5 s
		// let the game move on to the state the colour chose.
		game.Run ("wait 3", "tap JACKPOT_WHEEL", "wait 21", "wait 3.5");
		return game;
	}

	#region 4. Slot machine

	[Fact]
	public void ACoinInTheSlotHoleRaisesAFlagAndTheWheelsPayTheirPrize () {
		Game game = Table (2);
		// the coin goes into the slot hole rather than the collector, so the table drops from 20
		// Coin_1 to 19 before the 50-coin prize lands.
		game.Run ("push SLOT_HOLE_L Coin_1", "wait 1");
		Assert.Equal ("slot: flags 1, wheels MysteryBox MysteryBox MysteryBox", game.Line ("slot"));
		// after 2.5 s the wheels spin and use up the one flag, and 2 s later they stop on three
		// Bundle50.
		game.Run ("wait 2.5");
		Assert.Equal ("slot: flags 0, wheels spinning spinning spinning", game.Line ("slot"));
		game.Run ("wait 2");
		Assert.Equal ("slot: flags 0, wheels Bundle50 Bundle50 Bundle50", game.Line ("slot"));
		game.Run ("wait 6");
		// 19 left on the table after the coin went in, plus the Bundle50 shower.
		Assert.Equal (19 + 50, game.Count (CoinType.Coin_1));
		Play.NoScriptThrew ();
	}

	[Fact]
	public void CreditsGoByTheCoinUpToFive () {
		Game game = Table (1);
		game.Run ("push SLOT_HOLE_R Coin_2", "wait 1");
		// a Coin_2 alone gives two flags.
		Assert.StartsWith ("slot: flags 2,", game.Line ("slot"));
		game.Run ("push SLOT_HOLE_R Coin_3", "push SLOT_HOLE_R Coin_1", "wait 1");
		// 2 + 3 + 1 would make 6, but the flags stop at five.
		Assert.StartsWith ("slot: flags 5,", game.Line ("slot"));
		game.Run ("wait 2.5");
		// the spin that starts uses one flag, so 5 becomes 4.
		Assert.StartsWith ("slot: flags 4, wheels spinning", game.Line ("slot"));
		Play.NoScriptThrew ();
	}

	// the wheels stop where the machine spun them; what their three symbols are worth
	[Theory]
	[InlineData (SlotValue.Bundle50, SlotValue.Bundle50, SlotValue.Bundle50, 50, false)]
	[InlineData (SlotValue.Bundle100, SlotValue.Spare, SlotValue.Bundle100, 100, false)]
	[InlineData (SlotValue.Spare, SlotValue.Bundle100, SlotValue.Bundle100, 0, true)]
	[InlineData (SlotValue.JackPot1, SlotValue.JackPot1, SlotValue.Bundle50, 0, true)]
	[InlineData (SlotValue.JackPot1, SlotValue.JackPot2, SlotValue.JackPot3, 0, false)]
	public void ThreeAlikeOrTwoAroundASparePayTwoAlikeIsANearWin (SlotValue l, SlotValue m, SlotValue r, int shower, bool nearWin) {
		Game game = Table (1);
		Spin (game, l, m, r);
		game.Run ("wait 11");
		// Spin starts the wheels directly and uses no coin, so the table keeps its 20 Coin_1 and
		// any prize is added to 20; for Bundle100, Spare, Bundle100 that gives 120.
		Assert.Equal (20 + shower, game.Count (CoinType.Coin_1));
		// the near-win cases are a Spare with two alike that it does not sit between, and two
		// alike next to a third symbol; three different jackpot numbers pay nothing and are no
		// near win.
		Assert.Equal (nearWin, game.gc.characterController.animationController["sad_noSlotWin"].enabled);
		Play.NoScriptThrew ();
	}

	/// <summary>
	/// forces each wheel's stopping symbol; the 2.1 s wait lets all three stop before the caller
	/// checks the prize.
	/// </summary>
	static void Spin (Game game, SlotValue l, SlotValue m, SlotValue r) {
		SlotMachine slot = game.gc.slotMachine;
		slot.SlotL.StartSpin (l);
		slot.SlotM.StartSpin (m);
		slot.SlotR.StartSpin (r);
		game.Run ("wait 2.1");
	}

	[Fact]
	public void TheOtherPrizesDropABoxThreePowerUpsOrLightAJackpotNumber () {
		Game game = Table (1);
		Spin (game, SlotValue.MysteryBox, SlotValue.MysteryBox, SlotValue.MysteryBox);
		string screen = game.Show ();
		Assert.Contains ("MysteryBox x1", screen);
		Assert.Contains ("tutorial: tutorial_MysteryBox", screen);
		game.Run ("wait 5");

		// the 5 s wait before this lets the mystery box's turn finish before the next forced spin.
		Spin (game, SlotValue.InstantPowerUp, SlotValue.InstantPowerUp, SlotValue.InstantPowerUp);
		game.Run ("wait 3");
		// three power-ups added to the 24 items already on the table.
		Assert.Equal (24 + 3, game.TableItems ().Count);

		// the power-up's and the XP items' tutorials one after the other; the player's own three jelly beans used first:
		// then the promotion offers more
		game.Run ("wait 7", "click btn_UseInventoryItem_JPN", "click btn_UseInventoryItem_JPN", "click btn_UseInventoryItem_JPN", "wait 1");
		// before the spin, only lights 2, 5 and 8 are lit.
		Assert.Equal ("jackpot lights: 2 5 8", game.Line ("jackpot lights"));
		Spin (game, SlotValue.JackPot9, SlotValue.JackPot9, SlotValue.JackPot9);
		screen = game.Run ("wait 1", "show");
		Assert.Contains ("jackpot lights: 2 5 8 9", screen);
		Assert.Contains ("popup: go_GetJellyBean", screen);
		Assert.Contains ("tutorial: tutorial_JellyBean", screen);
		Assert.Contains ("popup: promotion_root", screen);
		Assert.Contains ("promotion_item_itemName: Jelly Beans", screen);
		Play.NoScriptThrew ();
	}

	[Fact]
	public void SeventyLossesOfferTheSpare () {
		Game game = Table (1);
		// the three Spare1 clicks come before any spin, so the Spare promotion checked below comes
		// only from the loss count.
		game.Run ("click btn_UseInventoryItem_Spare1", "click btn_UseInventoryItem_Spare1", "click btn_UseInventoryItem_Spare1", "wait 1");
		// 69 losing spins with three different jackpot numbers; the promotion must not show yet.
		for (int i = 0; i < 69; i++) {
			Spin (game, SlotValue.JackPot1, SlotValue.JackPot2, SlotValue.JackPot3);
		}
		Assert.DoesNotContain ("promotion_root", game.Show ());
		// the 70th spin is also a loss (two alike next to a third symbol), and this one brings the
		// offer.
		Spin (game, SlotValue.JackPot1, SlotValue.JackPot1, SlotValue.JackPot3);
		string screen = game.Run ("wait 1", "show");
		Assert.Contains ("popup: promotion_root", screen);
		Assert.Contains ("promotion_item_itemName: Spare Gift Box", screen);
		Play.NoScriptThrew ();
	}

	[Fact]
	public void WithSpareTimeTheMiddleWheelShowsTheSpare () {
		Game game = Table (1);
		game.Run ("click btn_UseInventoryItem_Spare1", "wait 1");
		// after the 1 s wait the spare timer already reads 59 seconds.
		Assert.Equal ("labelTime_Slots: 00:59", game.Line ("labelTime_Slots"));
		// one coin in the hole, and 5.5 s cover the 2.5 s before the spin plus the roughly 2 s the
		// wheels take to stop.
		game.Run ("push SLOT_HOLE_L Coin_1", "wait 5.5");
		Assert.Matches ("^slot: flags 0, wheels \\w+ Spare \\w+$", game.Line ("slot"));
		Play.NoScriptThrew ();
	}

	#endregion

	#region 5. Power-up items

	[Fact]
	public void EachPowerUpDoesItsPart () {
		Game game = Table (1);
		game.PlaceItem (CoinType.Function_Shower);
		// the shower adds 20 coins to the 20 on the table.
		game.Run ("push COLLECTOR Function_Shower", "wait 3");
		Assert.Equal (40, game.Count (CoinType.Coin_1));

		game.PlaceItem (CoinType.Function_Wall);
		game.Run ("push COLLECTOR Function_Wall", "wait 1");
		// the walls timer reads 13 seconds, 1 s after collecting.
		Assert.Equal ("labelTime_Walls: 00:13", game.Line ("labelTime_Walls"));

		game.PlaceItem (CoinType.Function_Giant);
		game.Run ("push COLLECTOR Function_Giant", "wait 1");
		Assert.Equal (1, game.Count (CoinType.Coin_Giant));

		game.PlaceItem (CoinType.MysteryBox);
		// fixes the mystery box's draw to the walls bonus, which adds 15 s to the 13 left: 26
		// shown after the 1 s wait.
		UnityEngine.Random.seed = 1;
		game.Run ("push COLLECTOR MysteryBox", "wait 1");
		Assert.Equal ("labelTime_Walls: 00:26", game.Line ("labelTime_Walls"));
		Assert.Equal ("label_desc: walls up (+15 sec)!", game.Line ("label_desc"));

		game.PlaceItem (CoinType.XP_15);
		// one XP_15 is not enough for a level, and a second one brings lv 02.
		game.Run ("push COLLECTOR XP_15", "wait 1");
		Assert.Equal ("label_level: lv 01", game.Line ("label_level"));
		game.Run ("push COLLECTOR XP_15", "wait 1");
		Assert.Equal ("label_level: lv 02", game.Line ("label_level"));

		// the egg's reward is a puzzle piece popup.
		game.Run ("wait 5", "push COLLECTOR Egg", "wait 1");
		Assert.Contains ("popup: go_GetPuzzle", game.Show ());
		Play.NoScriptThrew ();
	}

	// how far the pusher goes, and how fast, over the next seconds
	static float[] Pusher (Game game, float seconds) {
		// z is the pusher's last sampled depth, max the furthest it reached, and travel the sum of
		// the distances between samples.
		float max = 0, travel = 0, z = game.gc.pusherController.transform.position.z;
		// 30 samples a second at 0.034 s each; for 6 seconds that is 180 samples, about 6.1 s of
		// game time.
		for (int i = 0; i < seconds * 30; i++) {
			game.Run ("wait 0.034");
			float now = game.gc.pusherController.transform.position.z;
			travel += Math.Abs (now - z);
			max = Math.Max (max, z = now);
		}
		// index 0 is the furthest reach, index 1 the average speed (travel divided by the seconds
		// asked for).
		return new[] { max, travel / seconds };
	}

	[Fact]
	public void ExtendReachesFurtherOnceSpeedPushesFasterForTenSeconds () {
		Game game = Table (1);
		// without a power-up the pusher reaches about 4.
		Assert.InRange (Pusher (game, 6)[0], 3.9f, 4.2f);
		game.PlaceItem (CoinType.Function_Extend);
		game.Run ("push COLLECTOR Function_Extend");
		// Extend roughly doubles the reach for one stretch, and the next 6 s are back to normal.
		Assert.InRange (Pusher (game, 6)[0], 7.5f, 8.5f);
		Assert.InRange (Pusher (game, 6)[0], 3.9f, 4.2f);

		game.PlaceItem (CoinType.Function_Speed);
		game.Run ("push COLLECTOR Function_Speed");
		// Speed gives an average of about 3 over its first 9 s.
		Assert.InRange (Pusher (game, 9)[1], 2.8f, 3.1f);
		game.Run ("wait 1.5");
		// 1.5 s later the ten seconds are over, and the speed falls back to about half.
		Assert.InRange (Pusher (game, 4)[1], 1.4f, 1.6f);
		Play.NoScriptThrew ();
	}

	#endregion

	#region 6. Plush and themes

	[Theory]
	[InlineData (CoinType.Plush_Odie, "table_Odie", "labelTime_Walls")]
	[InlineData (CoinType.Plush_Arlene, "table_Arlene", "labelTime_Slots")]
	[InlineData (CoinType.Plush_Orson, "table_Orson", "labelTime_Eggs")]
	public void FourPlushGiveTheirTableAndBonusForSixtySeconds (CoinType plush, string table, string bonus) {
		Game game = Table (1);
		// four plush of one kind are placed, but only three are collected at first.
		for (int i = 0; i < 4; i++) {
			game.PlaceItem (plush);
		}
		game.Run ("push COLLECTOR " + plush + " 3", "wait 2");
		// three plush are not enough to change the table.
		Assert.Equal ("theme: table_Main", game.Line ("theme"));
		game.Run ("push COLLECTOR " + plush, "wait 1.5");
		Assert.Equal ("theme: " + table, game.Line ("theme"));
		// the theme's bonus timer starts at 60 s and reads 00:59 after 1.5 s.
		Assert.Equal (bonus + ": 00:59", game.Line (bonus));
		// at 59.5 s the theme still holds, and by 61.5 s the table is back to main with the timer
		// at zero.
		game.Run ("wait 58");
		Assert.Equal ("theme: " + table, game.Line ("theme"));
		game.Run ("wait 2");
		Assert.Equal ("theme: table_Main", game.Line ("theme"));
		Assert.Equal (bonus + ": 00:00", game.Line (bonus));
		Play.NoScriptThrew ();
	}

	#endregion

	#region 7. Jackpot wheel

	[Theory]
	[InlineData (1, "GREEN", "MainScreen", 1)]
	[InlineData (2, "ORANGE", "JackPotSlot", 0)]
	[InlineData (3, "PURPLE", "JackPotBox", 0)]
	public void NineLightsOpenTheWheelWhoseColourGivesThePrize (int seed, string colour, string state, int mysteryBoxes) {
		Game game = Table (seed);
		game.gc.inventoryController.AwardAllJackPotLights ();
		string screen = game.Run ("wait 1", "show");
		Assert.Contains ("popup: go_JackpotChance", screen);
		screen = game.Run ("wait 2", "show");
		Assert.Contains ("state: JackPotWheel", screen);
		Assert.Contains ("jackpot wheel: Ready", screen);
		// the first tap and the 1 s wait come before the tap that starts the spin.
		game.Run ("tap JACKPOT_WHEEL", "wait 1", "tap JACKPOT_WHEEL");
		Assert.StartsWith ("jackpot wheel: Spinning", game.Line ("jackpot wheel"));
		game.Run ("wait 12");
		// after 12 s the wheel may still be turning, so the test waits up to 20 more half-seconds
		// (10 s) for it to stop.
		for (int i = 0; i < 20 && game.Line ("jackpot wheel").StartsWith ("jackpot wheel: Spinning"); i++) {
			game.Run ("wait 0.5");
		}
		Assert.Equal ("jackpot wheel: Finished " + colour, game.Line ("jackpot wheel"));
		screen = game.Run ("wait 3.5", "show");
		Assert.Contains ("state: " + state, screen);
		// only green leads back to the main screen, where it drops one mystery box.
		Assert.Equal (mysteryBoxes, game.Count (CoinType.MysteryBox));
		Play.NoScriptThrew ();
	}

	// the colour under the pointer, read from the wheel's turn about its axis (Unity's Euler angles give it back in -90..90)
	[Theory]
	[InlineData (30, "GREEN")]
	[InlineData (60, "PURPLE")]
	[InlineData (82, "ORANGE")]
	[InlineData (100, "ORANGE")]
	[InlineData (120, "PURPLE")]
	[InlineData (150, "GREEN")]
	[InlineData (180, "PURPLE")]
	[InlineData (280, "GREEN")]
	[InlineData (300, "PURPLE")]
	[InlineData (330, "ORANGE")]
	public void TheWheelsTurnGivesItsColour (float turn, string colour) {
		Game game = Table (1);
		game.gc.inventoryController.AwardAllJackPotLights ();
		game.Run ("wait 3");
		// the first frame of the spin turns it by about 8 degrees more
		game.gc.jackPotController.jackPotWheel.localRotation = Quaternion.Euler (turn - 8, 0, 0);
		game.Run ("tap JACKPOT_WHEEL");
		Assert.Equal ("jackpot wheel: Spinning " + colour, game.Line ("jackpot wheel"));
		Play.NoScriptThrew ();
	}

	#endregion

	#region 8. Jackpot boxes

	[Fact]
	public void TheFirstBoxTappedPaysItsCoins () {
		Game game = SpunWheel (1);
		Assert.Equal ("state: JackPotBox", game.Line ("state"));
		// in the box stage, nothing can fall into the collector.
		Assert.Equal ("COLLECTOR is solid: nothing falls in", game.Run ("push COLLECTOR"));
		// exactly one box holds the accumulated jackpot of 1002.
		BoxController jackpotBox = game.gc.boxesController.boxes.Single (b => b.jackPotAmount == 1002);
		BoxController box = game.gc.boxesController.boxes.First (b => b != jackpotBox);
		BoxController other = game.gc.boxesController.boxes.Last (b => b != jackpotBox);
		// the second tap, on another box, must have no effect: that box stays active.
		game.Run ("tap " + box.name, "wait 1", "tap " + other.name);
		// an ordinary box pays 100 to 299 coins.
		Assert.InRange (box.jackPotAmount, 100, 299);
		Assert.Equal ("labelJackPotAward: " + box.jackPotAmount + " / coins!", game.Line ("labelJackPotAward"));
		Assert.True (other.gameObject.activeSelf);
		game.Run ("wait 2.5");
		Assert.Equal ("state: MainScreen", game.Line ("state"));
		// the wait allows one second per ten coins plus one; for 250 coins that is 26 s.
		game.Run ("wait " + (box.jackPotAmount / 10 + 1));
		Assert.Equal (18 + box.jackPotAmount, game.Count (CoinType.Coin_1));
		// an ordinary box leaves the accumulated jackpot at 1002.
		Assert.Equal ("label_accumulatedJackpot: 001002", game.Line ("label_accumulatedJackpot"));
		Play.NoScriptThrew ();
	}

	[Fact]
	public void TheJackpotBoxPaysTheAccumulatedJackpotWhichRestartsAtAThousand () {
		Game game = SpunWheel (3);
		Assert.Equal ("state: JackPotBox", game.Line ("state"));
		BoxController jackpotBox = game.gc.boxesController.boxes.Single (b => b.jackPotAmount == 1002);
		game.Run ("tap " + jackpotBox.name, "wait 1");
		Assert.Equal ("labelJackPotAward: JACKPOT!", game.Line ("labelJackPotAward"));
		game.Run ("wait 2.5");
		// paying the jackpot box resets the counter to 1000.
		Assert.Equal ("label_accumulatedJackpot: 001000", game.Line ("label_accumulatedJackpot"));
		// 1002 coins paid out: 1002 / 10 + 1 is 101 s.
		game.Run ("wait 101");
		Assert.Equal (18 + 1002, game.Count (CoinType.Coin_1));
		Play.NoScriptThrew ();
	}

	#endregion

	#region 9. Jackpot slot

	[Theory]
	[InlineData (1, "Win100", 100)]
	[InlineData (10, "WinJackPot", 1000)]
	public void TheHandleSpinsTheJackpotSlotWhichPays (int pull, string win, int coins) {
		Game game = SpunWheel (6);
		Assert.Equal ("state: JackPotSlot", game.Line ("state"));
		// the seed set before the pull decides the slot result: 1 gives Win100 and 10 the jackpot.
		UnityEngine.Random.seed = pull;
		game.Run ("tap SLOT_HANDLE", "wait 1");
		Assert.Equal ("jackpot slot: spinning", game.Line ("jackpot slot"));
		game.Run ("wait 4.5");
		Assert.Equal ("jackpot slot: " + win, game.Line ("jackpot slot"));
		string screen = game.Run ("wait 2", "show");
		Assert.Contains ("state: MainScreen", screen);
		// only the jackpot win resets the counter to 1000; Win100 leaves it at 1002.
		Assert.Contains ("label_accumulatedJackpot: " + (coins == 1000 ? "001000" : "001002"), screen);
		screen = game.Run ("wait 3.5", "show");
		// the go_Jackpot popup shows only for the jackpot win; the "\n" makes sure that exact
		// popup name is matched.
		Assert.Equal (coins == 1000, screen.Contains ("popup: go_Jackpot\n"));
		game.Run ("wait " + (coins / 10 + 1));
		Assert.Equal (18 + coins, game.Count (CoinType.Coin_1));
		Play.NoScriptThrew ();
	}

	#endregion
}
