/*
 * Spawns single mobs near the player and checks chasing, hit timing, death rewards, hatching,
 * splitting, boss summons and slime skins. The constructor starts a game, runs 25 frames and moves
 * mob_spawn_point to z -99. All matches clone names by prefix plus "(", so "mob_slime" does not
 * also catch "mob_slime_king(Clone)".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MobTests : GameTest
{
	public MobTests() { NewGame(); Frames(25); GameObject.Find("mob_spawn_point").transform.position = new Vector3(0, 0, -99); }

	static GameObject[] All(string n) { return Engine.Objects().Where(g => g.name.StartsWith(n + "(")).ToArray(); }
	static mob M(GameObject g) { return g.GetComponent<mob>(); }

	[Fact]
	public void SkeletonChasesHitsOnCooldownAndDies()
	{
		Assert.Equal(92, Ply.health);
		var s = Spawn("mob_skeleton", 0, 0, 4);
		Frames(20);
		Assert.True(s.transform.position.z < 3.8f);
		// Waits up to 100 frames for the first hit, which takes 5 health (92 to 87). The next hit
		// lands between 70 and 80 frames later.
		for (int i = 0; i < 100 && Ply.health == 92; i++) Frames(1);
		Assert.Equal(87, Ply.health);
		Frames(70);
		Assert.Equal(87, Ply.health);
		Frames(10);
		Assert.Equal(82, Ply.health);
		M(s).health = 0;
		Frames(1);
		Assert.False(s);
		Assert.Equal(1.08f, Ply.exp, 3);
		Assert.Equal(1, Ply.kills);
	}

	[Fact]
	public void RedBatLunges()
	{
		var b = Spawn("mob_bat_red", 0, 0, 6);
		Frames(1);
		Assert.Equal(-8, b.rigidbody.velocity.z, 3);
		Frames(1);
		// The lunge sets z velocity to -8, and one frame later it has fallen to a tenth of that.
		Assert.Equal(-0.8f, b.rigidbody.velocity.z, 3);
	}

	[Fact]
	public void EggHatchesHalfWormsNearThePlayer()
	{
		var e = Spawn("mob_egg", 0, 0, 4);
		Frames(20);
		Assert.Empty(All("mob_worm"));
		// At distance 4 nothing hatched in 20 frames, while at distance 2 one frame is enough.
		e.transform.position = new Vector3(0, 0, 2);
		Frames(1);
		Assert.InRange(All("mob_worm").Length, 1, 2);
		Frames(60);
		Assert.False(e);
		Assert.InRange(All("mob_worm").Length, 1, 2);
		Assert.All(All("mob_worm"), w => Assert.True(w.transform.localScale.x == 0.5f && M(w).health == 3));
	}

	[Fact]
	public void WormSplitsOnce()
	{
		UnityEngine.Random.seed = 2;
		var w = Spawn("mob_worm", 0, 5, 8);
		Frames(1);
		M(w).health = 0;
		Frames(1);
		var kids = All("mob_worm");
		Assert.Equal(2, kids.Length);
		Assert.All(kids, k => Assert.True(k.transform.localScale.x == 0.5f && M(k).health == 3));
		foreach (var k in kids) M(k).health = 0;
		Frames(1);
		Assert.Empty(All("mob_worm"));
	}

	[Fact]
	public void SlimeKingSummons()
	{
		var k = Spawn("mobBoss_slime_king", 0, 5, 10);
		Frames(1);
		Assert.Equal(3, All("mob_slime").Length);
		Frames(480);
		Assert.Equal(3, All("mob_slime").Length);
		Frames(30);
		Assert.Equal(6, All("mob_slime").Length);
		M(k).health = 30;
		Frames(1500);
		// At 30 health the king keeps summoning until 11 slimes exist, and a killed slot is
		// refilled within 130 frames without raising the count.
		Assert.Equal(11, All("mob_slime").Length);
		var slots = k.GetComponent<mobBoss_slime_king>().slimes;
		Assert.All(slots, s => Assert.True(s));
		M(slots[2]).health = 0;
		Frames(130);
		Assert.Equal(11, All("mob_slime").Length);
		Assert.True(slots[2]);
	}

	[Fact]
	public void SlimeSkinMatchesBlood()
	{
		var p = Engine.Prefab("mob_slime").GetComponent<mob_slime>();
		var seen = new System.Collections.Generic.HashSet<int>();
		for (int n = 0; n < 12; n++)
		{
			var s = Spawn("mob_slime", n * 3, 5, 10);
			Frames(1);
			int i = System.Array.IndexOf(p.skins, s.GetComponent<mob_slime>().plane.renderer.material.mainTexture);
			Assert.True(i >= 0);
			Assert.Equal(p.colors[i], M(s).bloodColor);
			seen.Add(i);
		}
		Assert.True(seen.Count > 2);
	}
}
