/*
 * InGameTest adds lookups and moves for tests run inside the dungeon. At places the player and
 * runs a frame, Use presses the button and runs a frame, and Near compares positions within 0.01.
 * PlayerTests covers movement and head bob, mouse pitch with Invert Y, death and the hall of fame,
 * escape save and load, and the mob attack sound.
 */
using System;
using UnityEngine;
using Xunit;

public abstract class InGameTest : GameTest
{
	protected static GameObject F(string name) { return GameObject.Find(name); }
	protected static Transform P { get { return F("Player").transform; } }
	protected static void At(float x, float y, float z) { P.position = new Vector3(x, y, z); Frames(1); }
	protected static map_generator Map { get { return F("_mapGenerator").GetComponent<map_generator>(); } }
	protected static void Use() { Engine.Button("Use"); Frames(1); }
	protected static void Near(Vector3 a, Vector3 b) { Assert.True(Vector3.Distance(a, b) < 0.01f, a + " vs " + b); }
}

public class PlayerTests : InGameTest
{
	[Fact]
	public void AxesMoveThePlayerAndBobTheCamera()
	{
		NewGame();
		Assert.Equal("dungeon", Application.loadedLevelName);
		Assert.Equal(100, Ply.health);
		var cam = F("Main Camera").transform;
		Engine.Axis("Vertical", 1);
		float lo = 9, hi = 0;
		// lo starts at 9 and hi at 0, so the first sample replaces both; the bob then ranges from
		// about 0.8 to 1.2.
		for (int i = 0; i < 50; i++) { Frames(1); lo = Math.Min(lo, cam.localPosition.y); hi = Math.Max(hi, cam.localPosition.y); }
		Near(new Vector3(0, 0, 10), P.position);
		Assert.InRange(lo, 0.8f, 0.81f);
		Assert.InRange(hi, 1.19f, 1.2f);
		Engine.Axis("Horizontal", 1);
		Frames(50);
		Near(new Vector3(6, 0, 17.5f), P.position);
		Engine.Axis("Horizontal", 0);
		Engine.Axis("Vertical", 0);
		Frames(1);
		Assert.Equal(1, cam.localPosition.y);
	}

	[Fact]
	public void MouseYPitchIsClampedAndFollowsInvertY()
	{
		NewGame();
		Engine.Axis("Mouse Y", 1);
		Frames(1);
		// Each frame of Mouse Y 1 pitches by -15 degrees; six frames would reach -90, but the
		// pitch stops at -60.
		Assert.Equal(Quaternion.Euler(-15, 0, 0).x, F("Main Camera").transform.localRotation.x, 4);
		Frames(5);
		Assert.Equal(Quaternion.Euler(-60, 0, 0).x, F("Main Camera").transform.localRotation.x, 4);
		Engine.Axis("Mouse Y", 0);
		Engine.Key("escape");
		Frames(2);
		Click("OPTIONS");
		Click("Invert");
		Click("APPLY");
		Click("BACK");
		NewGame();
		Engine.Axis("Mouse Y", 1);
		Frames(1);
		Assert.Equal(Quaternion.Euler(15, 0, 0).x, F("Main Camera").transform.localRotation.x, 4);
	}

	[Fact]
	public void DeathRecordsTheHallOfFameClearsTheSaveAndLoadsTheMenu()
	{
		NewGame();
		Engine.Key("escape");
		Frames(2);
		for (int i = 0; i < 5; i++)
		{
			NewGame();
			Map.offset2 = new Vector3(0, 0, i == 1 ? 3 : 0);
			Ply.PutItem(6001);
			Ply.SendMessage("AddDmg", Ply.health);
			Frames(1);
			Assert.Equal("menu", Application.loadedLevelName);
			Assert.Equal("", PlayerPrefs.GetString("Save"));
		}
		Assert.Equal("4", PlayerPrefs.GetString("HoFBest").Split(',')[1]);
		var last = PlayerPrefs.GetString("HoFLast").Split(',');
		Assert.Equal(5, last.Length);
		// Entries run newest first. last[3] is the second round, with offset2.z 3, and its second
		// field reads 4, while rounds at z 0 read 1. The fifth field holds Boss Key.
		Assert.Equal(new[] { "1", "4", "1" }, new[] { last[0].Split('_')[1], last[3].Split('_')[1], last[4].Split('_')[1] });
		Assert.Equal("Boss Key", last[0].Split('_')[4]);
	}

	[Fact]
	public void EscapeSavesAndLoadGameRestores()
	{
		NewGame();
		Frames(25);
		Ply.AddExp(5);
		Ply.PutItem(6001);
		Map.offset2 = new Vector3(0, 0, 2);
		At(5, 0, 7);
		Engine.Key("escape");
		Frames(1);
		Assert.Equal("menu", Application.loadedLevelName);
		Click("LOAD GAME");
		Frames(1);
		var p = Ply;
		// Health, exp, kills and offset2.z all survive the escape save and LOAD GAME.
		Assert.Equal(new[] { 92f, 5, 1, 2 }, new[] { p.health, p.exp, p.kills, Map.offset2.z });
		Near(new Vector3(5, 0, 7), P.position);
		Assert.Equal(6001, p.inventory[0]);
		Assert.Equal("Boss Key", p.items[0].name);
	}

	[Fact]
	public void MobAttackPlaysItsClipOnASoundSourceForThreeSeconds()
	{
		NewGame();
		Frames(25);
		Spawn("mob_base", 0, 0, 2);
		Frames(1);
		var s = F("soundSource");
		Assert.Equal("mob_base_attack", s.audio.clip.name);
		Assert.True(s.audio.isPlaying);
		Assert.Equal(88, Ply.health);
		Frames(145);
		Assert.True(s);
		// The sound source outlives 145 more frames and is destroyed within the next 10.
		Frames(10);
		Assert.False(s);
	}
}
