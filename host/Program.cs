// The start's command line: `dotnet run --project host -- [DATA_FOLDER]`, then one command a line on standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Without an argument the data folder is "data" under the working directory.
		Player.Start(args.Length > 0 ? args[0] : "data");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// At most three parts are kept, so the last keeps its inner spaces: "drag A B C" drags
			// A to "B C". Lines starting with # are skipped.
			var word = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0 || word[0].StartsWith("#"))
				continue;
			// A missing argument, a bad number or an unknown path prints the exception's message
			// and reading goes on.
			try
			{
				switch (word[0])
				{
					case "tap": Player.Tap(word[1]); break;
					case "drag": Player.Drag(word[1], word[2]); break;
					// Invariant culture makes "0.5" parse the same under every locale.
					case "set": Player.Set(word[1], float.Parse(word[2], CultureInfo.InvariantCulture)); break;
					case "wait": Player.Wait(float.Parse(word[1], CultureInfo.InvariantCulture)); break;
					// The words are joined again so a path or button label with spaces survives
					// the split.
					case "show": Console.Write(Player.Show(word.Length > 1 ? string.Join(" ", word, 1, word.Length - 1) : null)); break;
					case "dialog": Player.Dialog(string.Join(" ", word, 1, word.Length - 1)); break;
					case "pause": Player.Pause(); break;
					case "resume": Player.Resume(); break;
					case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
					case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
					case "quit": Player.Quit(); return;
					default: Console.WriteLine("commands: tap PATH, drag PATH TO, set PATH VALUE, wait SECONDS, show [PATH], dialog BUTTON, pause, resume, online, offline, quit"); break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
		// The end of input quits just as the quit command does.
		Player.Quit();
	}
}
