using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, one test at a time, keeping what it writes.</summary>
public abstract class Play
{
	// Points inside the buttons' rects on the 800 x 480 screen.
	protected const string PlayButton = "click 60 230", MoreGames = "click 80 130", Rate = "click 80 340",
		Exit = "click 120 410", Leaderboard = "click 120 60", Facebook = "click 730 35", Twitter = "click 730 80",
		Sound = "click 750 360", Buy = "click 400 400", Unlock = "click 260 180", Next = "click 560 260",
		Previous = "click 410 260", Back = "click 60 390", PlayBike = "click 720 390", Yes = "click 350 280",
		No = "click 440 280", Pause = "click 760 30", Fire = "touch 70 420", Continue = "click 300 300",
		Restart = "click 390 300", Menu = "click 480 300", PausedRestart = "click 310 270",
		Resume = "click 390 270", PausedMenu = "click 470 270";

	protected readonly StringWriter log = new StringWriter ();

	protected Play ()
	{
		Console.SetOut (log);
		Example.Start ();
	}

	protected static void Run (params string[] commands)
	{
		foreach (string command in commands)
			Example.Run (command);
	}

	/// <summary>The last frame's draws without their rects.</summary>
	protected static List<string> Drawn ()
	{
		return Engine.draws.Select (d => d.Substring (0, d.LastIndexOf (" ("))).ToList ();
	}

	protected static GameObject Find (string name)
	{
		return Engine.objects.FirstOrDefault (o => o.name == name);
	}

	protected static int Pref (string key)
	{
		return PlayerPrefs.GetInt (key);
	}

	protected int Logged (string line)
	{
		return log.ToString ().Split ('\n').Count (l => l.TrimEnd () == line);
	}

	/// <summary>From the splash to a race on bike 1, or on the bike the arrow moves to.</summary>
	protected static void Race (params string[] arrows)
	{
		Run ("wait 6", PlayButton);
		Run (arrows);
		Run (PlayBike);
	}
}
