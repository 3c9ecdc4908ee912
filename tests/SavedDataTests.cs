/*
 * Checks that PlayerData values come back through a reload of the scene and are stored in
 * PlayerPrefs in encrypted form, and that a saved date can still be read after the culture
 * changes. It also checks that the TEA cipher and HexEncoding round-trip. Each test starts from a
 * fresh prefs file from Play.NewPrefs, so no saved values carry over from another test.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

// jobs.md 27: saved data, and the TEA encoding it rests on
public class SavedDataTests {

	[Fact]
	public void EveryValueComesBackAfterARestartEncrypted () {
		Host.PlayerPrefsPath = Play.NewPrefs ();
		// The first load starts from the empty prefs file; the values set after it are what the
		// second load has to bring back.
		Host.LoadScene (() => { });
		DateTime played = new DateTime (2026, 12, 1, 10, 30, 0);
		PlayerData.playerLevel = 7;
		PlayerData.coinRegenerationSeconds = 15.5f;
		PlayerData.finishedAllCoinsOnce = true;
		PlayerData.lastDateTimePlayed = played;
		PlayerData.firstTimeLoginDate = "some day";
		PlayerData.hasJackpot_4 = true;

		// The values are checked only after this second load, so they must come back through the
		// reload and not just stay set from before.
		Host.LoadScene (() => { });

		Assert.Equal (7, PlayerData.playerLevel);
		Assert.Equal (15.5f, PlayerData.coinRegenerationSeconds);
		Assert.True (PlayerData.finishedAllCoinsOnce);
		Assert.Equal (played, PlayerData.lastDateTimePlayed);
		Assert.Equal ("some day", PlayerData.firstTimeLoginDate);
		Assert.True (PlayerData.hasJackpot_4);
		// hasJackpot_5 was never set, so it has to come back as false.
		Assert.False (PlayerData.hasJackpot_5);
		// The stored strings must differ from the plain values, which shows they were saved
		// encrypted.
		Assert.NotEqual ("7", PlayerPrefs.GetString ("playerLevel"));
		Assert.DoesNotContain ("some day", PlayerPrefs.GetString ("firstTimeLoginDate"));
	}

	// the first login's date, saved on a Korean phone, read after the phone switched to English
	[Fact]
	public void TheFirstLoginDateIsReadAfterTheLocaleChanges () {
		CultureInfo culture = CultureInfo.CurrentCulture;
		try {
			string prefs = Play.NewPrefs ();
			CultureInfo.CurrentCulture = new CultureInfo ("ko-KR");
			Play.Start (prefs).Close ();
			CultureInfo.CurrentCulture = new CultureInfo ("en-US");
			// This start reads, under the second culture, what the first start saved. A date that
			// failed to parse would be recorded in Host.Exceptions and make the next check fail.
			Play.Start (prefs).Run ("wait 1");
			Play.NoScriptThrew ();
		} finally {
			// The culture is restored even when an assert throws, so later tests run under the
			// culture they started with.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Theory]
	[InlineData ("a text of several eight-byte blocks, 42 chars")]
	[InlineData ("odd")]
	[InlineData ("")]
	public void TeaDecryptsWhatItEncrypts (string text) {
		iTEA tea = new TEA ();
		string sealedText = tea.Encrypt (text, "key");
		Assert.Equal (text, tea.Decrypt (sealedText, "key"));
		// Each started block of 8 becomes 16 hex characters. "odd" is 3 chars, so (3 + 7) / 8 = 1
		// block, giving 16. 42 chars give 6 blocks, giving 96. The empty text gives 0.
		Assert.Equal ((text.Length + 7) / 8 * 16, sealedText.Length);
	}

	[Fact]
	public void HexEncodingSkipsWhatIsNotHex () {
		int discarded;
		// The '-' is the one discarded character, so the four hex digits make two bytes, and both
		// cases of 'f' are read.
		Assert.Equal (new byte[] { 0x0A, 0xFF }, HexEncoding.GetBytes ("0a-fF", out discarded));
		Assert.Equal (1, discarded);
		// With an odd number of digits, one digit is discarded and counted, and "12" makes the
		// single byte.
		Assert.Equal (new byte[] { 0x12 }, HexEncoding.GetBytes ("123", out discarded));
		Assert.Equal (1, discarded);
	}
}
