using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes with PlayerPrefs in a file of the test's own and Random seeded;
/// fails when a script logs an exception the test did not expect.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> log = new List<string>();
	protected bool exceptionsExpected;
	readonly string prefs = Path.GetTempFileName();

	protected GameTest()
	{
		Scenes.Register();
		Engine.Log = log.Add;
		Engine.PrefsFile(prefs);
		UnityEngine.Random.seed = 1;
		Engine.Boot();
	}

	protected static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

	protected static void Click(string text) { Engine.Click(text); Frames(1); }

	/// <summary>NEW GAME from the menu: the dungeon is loaded and its Starts have run.</summary>
	protected static void NewGame() { Click("NEW GAME"); Frames(1); }

	protected static Player Ply { get { return GameObject.Find("Player").GetComponent<Player>(); } }

	protected static GameObject Spawn(string prefab, float x, float y, float z)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Engine.Prefab(prefab), new Vector3(x, y, z), Quaternion.identity);
	}

	protected static bool Drawn(string text) { return Engine.gui.Exists(g => g.text == text); }

	public void Dispose()
	{
		File.Delete(prefs);
		if (!exceptionsExpected) Assert.DoesNotContain(log, line => line.Contains("Exception"));
	}
}
