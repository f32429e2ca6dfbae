using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static string S(string k) { return PlayerPrefs.GetString(k); }

	[Fact]
	public void NewGameAndLoadGame()
	{
		// A stored "load" flag of 1 does not make LOAD GAME appear on the first menu frame, and
		// NewGame resets the flag to 0.
		PlayerPrefs.SetInt("load", 1);
		Frames(1);
		Assert.False(Drawn("LOAD GAME"));
		NewGame();
		Assert.Equal(0, PlayerPrefs.GetInt("load"));
		Assert.Equal("dungeon", Application.loadedLevelName);
		// Keys count on the next Frame only. Two frames after escape in the dungeon, LOAD GAME is
		// offered and sets "load" back to 1.
		Engine.Key("escape");
		Frames(2);
		Assert.True(Drawn("LOAD GAME"));
		Click("LOAD GAME");
		Assert.Equal(1, PlayerPrefs.GetInt("load"));
		Assert.Equal("dungeon", Application.loadedLevelName);
	}

	[Fact]
	public void HallOfFameDrawsBestAndLastRuns()
	{
		PlayerPrefs.SetString("HoFBest", "01.02.2020,7,3:05,120,Sword=Apple,9");
		// Best fields are split on commas and "=", and last runs on commas and "_". Each run's
		// fifth field (Bone) is not drawn, and the last fields (9 and 3) line up under the Kills
		// heading.
		PlayerPrefs.SetString("HoFLast", "02.02.2020_4_1:10_55__3,03.02.2020_2_0:40_21_Bone_1");
		Click("HALL OF FAME");
		Frames(1);
		foreach (var t in new[] { "01.02.2020", "7", "3:05", "120", "Sword", "Apple", "9", "02.02.2020", "4", "1:10", "55", "3", "03.02.2020", "0:40", "21", "1" })
			Assert.True(Drawn(t), t);
		Assert.False(Drawn("Bone"));
		var kills = Engine.gui.Find(g => g.text == "Kills").rect.x;
		Assert.Equal(kills, Engine.gui.Find(g => g.text == "9").rect.x);
		Assert.Equal(kills, Engine.gui.Find(g => g.text == "3").rect.x);
	}

	[Fact]
	public void OptionsApplySavesScaleAndInvertY()
	{
		Click("OPTIONS");
		// Until APPLY, the saved values stay at 0.75 and 0. APPLY stores a slide of 0.6 as is, but
		// a slide of 3 is stored as 1.
		Engine.Slide(0.6f);
		Click("Invert Y-axis");
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("guiScale"));
		Assert.Equal(0, PlayerPrefs.GetInt("invertY"));
		Click("APPLY");
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("guiScale"));
		Assert.Equal(1, PlayerPrefs.GetInt("invertY"));
		Engine.Slide(3f);
		Click("APPLY");
		Assert.Equal(1f, PlayerPrefs.GetFloat("guiScale"));
		// One click on Resolution followed by APPLY gives 1280×1024. The screen is reset
		// afterwards because Screen's fields are static and shared by all tests.
		Click("Resolution");
		Click("APPLY");
		var size = new[] { Screen.width, Screen.height };
		Screen.SetResolution(1280, 720, false);
		Assert.Equal(new[] { 1280, 1024 }, size);
	}

	[Fact]
	public void HelpStopsTheBlink()
	{
		bool Yellow() { return Engine.gui.Find(g => g.text == "HELP").color.Equals(Color.yellow); }
		int n = 0;
		// Over 60 frames, HELP is yellow in 20 to 40 of them, while EXIT never is. Once help has
		// been opened and saved as 1, HELP stays non-yellow.
		for (int i = 0; i < 60; i++) { Frames(1); if (Yellow()) n++; Assert.NotEqual(Color.yellow, Engine.gui.Find(g => g.text == "EXIT").color); }
		Assert.InRange(n, 20, 40);
		Click("HELP");
		Assert.Equal(1, PlayerPrefs.GetInt("help"));
		Click("BACK");
		for (int i = 0; i < 60; i++) { Frames(1); Assert.False(Yellow()); }
	}

	[Fact]
	public void RecordsResetByF3AndRepairedAtStart()
	{
		// Six-field records survive start-up, and F3 resets both records. At boot, a best record
		// of 3 or 5 fields resets both, while a 5-field last record is reset only when the Hall of
		// Fame opens.
		PlayerPrefs.SetString("HoFBest", "a,1,2,3,4,5");
		PlayerPrefs.SetString("HoFLast", "a_1_2_3_4_5");
		Frames(1);
		Assert.Equal("a,1,2,3,4,5", S("HoFBest"));
		Engine.Key("f3");
		Frames(1);
		Assert.Equal("date,0,0,0,0,0", S("HoFBest"));
		Assert.Equal("date_0_0_0_0_0", S("HoFLast"));
		foreach (var best in new[] { "a,1,2", "a,1,2,3,4" })
		{
			PlayerPrefs.SetString("HoFBest", best);
			PlayerPrefs.SetString("HoFLast", "a_1_2_3_4_5");
			Engine.Boot();
			Frames(1);
			Assert.Equal("date,0,0,0,0,0", S("HoFBest"));
			Assert.Equal("date_0_0_0_0_0", S("HoFLast"));
		}
		PlayerPrefs.SetString("HoFLast", "a_1_2_3_4");
		Engine.Boot();
		Click("HALL OF FAME");
		Frames(1);
		Assert.Equal("date_0_0_0_0_0", S("HoFLast"));
	}
}
