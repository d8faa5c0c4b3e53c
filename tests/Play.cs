using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts and the engine stand-in keep global state, so tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as Host.Main does and plays typed commands.</summary>
static class Play
{
	// Static fields keep their values from scene to scene, so each start puts back their first values.
	static readonly Dictionary<FieldInfo, object> firstValues = typeof(GameMaster).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "untitled-project-test-prefs.txt");

	/// <summary>Loads the splash with no score server, on empty PlayerPrefs unless they are kept from the last start.</summary>
	public static void Boot(bool keepPrefs = false)
	{
		if (!keepPrefs)
			File.Delete(prefsFile);
		foreach (KeyValuePair<FieldInfo, object> field in firstValues)
			field.Key.SetValue(null, field.Value);
		Engine.quit = false;
		UnityEngine.Random.seed = 7;
		Scenes.serverUrl = "http://localhost:" + FreePort() + "/";
		Host.Start(prefsFile);
	}

	/// <summary>Boots and waits for the game scene, the player hovering.</summary>
	public static void Start(bool keepPrefs = false)
	{
		Boot(keepPrefs);
		Do("tilt 0 -0.5", "wait 2.1");
	}

	public static string Do(params string[] commands)
	{
		var output = new StringWriter();
		foreach (string command in commands)
			Host.Command(command, output);
		return output.ToString();
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static GameObject[] Tagged(string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag);
	}

	/// <summary>A copy of one of the scene's prefabs, named as the scripts name their copies.</summary>
	public static GameObject Drop(string prefab, float x, float y)
	{
		GameObject copy = (GameObject) Object.Instantiate(Scenes.prefabs[prefab], new Vector3(x, y, 0), Quaternion.identity);
		copy.name = prefab;
		return copy;
	}

	public static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint) listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}
}
