/*
 * Walks the player through the boss door at (30, 0, 0). Without item 6001 nothing happens. With
 * it, the key is taken and a boss room appears at (30, 11, 3) with the player inside and the map
 * generator disabled, and a slime king or lich fight follows with its matching chest and health
 * bar. Killing the boss makes the gate a trigger, and stepping out puts the player back at the
 * door.
 */
using UnityEngine;
using Xunit;

public class BossTests : InGameTest
{
	[Fact]
	public void BossDoorWithoutKeyDoesNothing()
	{
		NewGame();
		Frames(25);
		At(30, 0, 0);
		Use();
		Frames(60);
		Assert.Null(F("boss_room(Clone)"));
		Assert.False(Ply.boss_fade);
		Assert.True(Map.enabled);
	}

	[Theory, InlineData(1, true), InlineData(2, false)]
	public void KeyOpensTheArenaAndBeatingTheBossLetsThePlayerOut(int seed, bool king)
	{
		NewGame();
		Frames(25);
		Ply.PutItem(6001);
		At(30, 0, 0);
		Use();
		Assert.False(Ply.FindItem(6001));
		Frames(50);
		Assert.Null(F("boss_room(Clone)"));
		// The seed is set only after the first 50 frames, and each InlineData pairs it with the
		// boss it expects: seed 1 gives the slime king, seed 2 the lich.
		Random.seed = seed;
		Frames(8);
		Near(new Vector3(30, 11, 3), F("boss_room(Clone)").transform.position);
		Near(new Vector3(30, 11, 3), P.position);
		Assert.False(Map.enabled);
		Assert.Equal(king, F("mobBoss_slime_king(Clone)") != null);
		var boss = F(king ? "mobBoss_slime_king(Clone)" : "boss_lich(Clone)").GetComponent<mob>();
		Assert.NotNull(F(king ? "chest_BossSlime" : "chest_BossLich"));
		Assert.Null(F(king ? "chest_BossLich" : "chest_BossSlime"));
		var bar = Engine.gui.Find(g => g.text == (king ? "slime_health" : "lich_health"));
		Assert.Equal(240, bar.rect.width, 2);
		Assert.True(Drawn(king ? "slime_frame" : "lich_frame"));
		boss.health = boss.maxHealth / 2;
		Frames(1);
		// Bar width follows health: 240 at full, so half health gives 240 * 0.5 = 120.
		Assert.Equal(120, Engine.gui.Find(g => g.text == bar.text).rect.width, 2);
		var gate = F("gate").collider;
		Assert.False(gate.isTrigger);
		boss.health = 0;
		Frames(30);
		Assert.True(gate.isTrigger);
		Assert.False(Drawn(bar.text));
		At(30, 11, -2);
		Near(new Vector3(30, 0, 0), P.position);
		Assert.False(Map.enabled);
		Frames(56);
		Assert.True(Map.enabled);
		Assert.Null(F("boss_room(Clone)"));
		Ply.PutItem(6001);
		Use();
		Frames(60);
		Assert.True(Ply.FindItem(6001));
	}
}
