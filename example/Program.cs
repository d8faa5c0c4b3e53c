// The host: does the part of Unity's player on a phone. It loads the scenes, feeds typed touches,
// tilt and keys to the engine stand-in at 60 frames a second, and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	const float frameTime = 1f / 60;

	/// <summary>Options: --prefs PATH (PlayerPrefs file), --server URL (score server), then an input file; else standard input.</summary>
	public static void Main(string[] args)
	{
		string prefs = "playerprefs.txt", input = null;
		Scenes.serverUrl = Environment.GetEnvironmentVariable("SCORE_SERVER_URL") ?? Scenes.serverUrl;
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--prefs")
				prefs = args[++i];
			else if (args[i] == "--server")
				Scenes.serverUrl = args[++i];
			else
				input = args[i];
		Start(prefs);
		Run(input == null ? Console.In : File.OpenText(input), Console.Out);
	}

	/// <summary>Loads the first scene, as Unity loads the first scene of the build.</summary>
	public static void Start(string prefsPath)
	{
		Engine.OpenPlayerPrefs(prefsPath);
		Scenes.Register();
		Engine.LoadLevel("splash");
	}

	/// <summary>Plays the commands until the input ends or the game quits.</summary>
	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null)
			Command(line, output);
	}

	public static void Command(string line, TextWriter output)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		try
		{
			switch (words[0])
			{
			case "tap":
				Touch(Number(words[1]), Number(words[2]), 0);
				break;
			case "hold":
				Touch(Number(words[1]), Number(words[2]), Number(words[3]));
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), 0);
				break;
			case "key":
				if (words[1] != "escape")
					throw new FormatException();
				Engine.PressKey(KeyCode.Escape);
				Frames(1);
				break;
			case "type":
				Engine.Type(line.Substring(line.IndexOf("type") + 5));
				Frames(1);
				break;
			case "wait":
				Frames((int) Math.Round(Number(words[1]) / frameTime));
				break;
			case "pause":
			case "resume":
				Engine.Broadcast("OnApplicationPause", words[0] == "pause");
				break;
			case "show":
				output.WriteLine("-- " + Application.loadedLevelName + " at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s, ad banner " + (AdMobPlugin.isBannerShown ? "shown" : "hidden"));
				foreach (string shown in Engine.Show())
					output.WriteLine(shown);
				break;
			default:
				throw new FormatException();
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			output.WriteLine("can't read: " + line);
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>A one-finger touch at screen pixel x, y: Began on its first frame, Ended on its last.</summary>
	static void Touch(float x, float y, float seconds)
	{
		var position = new Vector2(x, y);
		Engine.SetTouch(position, TouchPhase.Began);
		Frames(1);
		Engine.SetTouch(position, TouchPhase.Stationary);
		Frames((int) Math.Round(seconds / frameTime) - 1);
		Engine.SetTouch(position, TouchPhase.Ended);
		Frames(1);
		Engine.ClearTouch();
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame(frameTime);
	}
}
