// Starts the game: builds its scene and reads the player's commands, one a line, from standard input.
// Setting: the PlayerPrefs file (first argument, or COINPUSHER_PREFS; default PlayerPrefs.txt in the working folder).
using System;

public static class Program {

	public static void Main (string[] args) {
		string prefs = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable ("COINPUSHER_PREFS") ?? "PlayerPrefs.txt";
		Game game = new Game (prefs);
		string line;
		while (!game.Ended && (line = Console.ReadLine ()) != null) {
			string output = game.Do (line);
			if (output.Length > 0) {
				Console.WriteLine (output);
			}
		}
		game.Close ();
	}
}
