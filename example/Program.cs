// Starts the game at its logo and passes on what the player does, one command a line, until the
// input ends. "--prefs FILE" chooses where the saves are kept (prefs.json by default).
using System;

public static class Program {
	public static void Main(string[] args) {
		string prefs = args.Length == 2 && args[0] == "--prefs" ? args[1] : "prefs.json";
		GameHost.Start(prefs);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string answer = GameHost.Execute(line);
			if (answer.Length > 0) Console.WriteLine(answer);
		}
	}
}
