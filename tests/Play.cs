// Test helpers: start the example's game as a player would, on its own PlayerPrefs file, running as the editor
// (so that quitting does not end the test run).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play {

	public static string NewPrefs () {
		// A new GUID-named file in the temp folder for each call, so no test reads data another
		// one saved.
		return Path.Combine (Path.GetTempPath (), "coinpusher-" + Guid.NewGuid () + ".txt");
	}

	public static Game Start (string prefs = null, int seed = 1) {
		Host.Platform = RuntimePlatform.OSXEditor;
		UnityEngine.Random.seed = seed;
		// A null prefs gives a fresh file; passing the path of an earlier game here starts it
		// again on that game's saved data.
		return new Game (prefs ?? NewPrefs ());
	}

	// the commands, one after another; what the last one printed
	public static string Run (this Game game, params string[] commands) {
		string output = string.Empty;
		foreach (string command in commands) {
			output = game.Do (command);
		}
		return output;
	}

	// the line of a `show` that starts with that name, or null
	public static string Line (string screen, string name) {
		// The ":" makes "label_coins" match only its own line, not one whose name merely starts
		// with it.
		return screen.Split ('\n').FirstOrDefault (l => l.StartsWith (name + ":"));
	}

	public static string Line (this Game game, string name) {
		return Line (game.Show (), name);
	}

	public static int Count (this Game game, CoinController.CoinType type) {
		return game.TableItems ().FindAll (t => t == type).Count;
	}

	public static void NoScriptThrew () {
		Assert.Empty (Host.Exceptions);
	}
}
