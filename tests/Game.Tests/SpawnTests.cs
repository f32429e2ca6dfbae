/*
 * Checks the mob spawner through the mobs tagged Mob. A new game has none for its first 496
 * frames, then one shallow mob, and the count depends on where the spawn point is placed.
 */
using UnityEngine;
using Xunit;

public class SpawnTests : GameTest
{
	static GameObject[] Mobs() { return GameObject.FindGameObjectsWithTag("Mob"); }

	[Fact]
	public void SpawnsAShallowMobAfterTenSeconds()
	{
		NewGame();
		Frames(495);
		Assert.Empty(Mobs());
		Frames(100);
		Assert.Contains(Assert.Single(Mobs()).name, new[] { "mob_rat(Clone)", "mob_bat(Clone)", "mob_skeleton(Clone)", "mob_slime(Clone)" });
	}

	[Fact]
	public void DistanceAndDepthBands()
	{
		// x: distance 9 and 31 spawn nothing; y -19 is depth 9 (a gap), -24 depth 12 (one), -29 depth 14 (two)
		float[,] c = { { 0, -9, 0 }, { 0, -31, 0 }, { -19, -10, 0 }, { -24, -10, 1 }, { -29, -5, 2 } };
		for (int i = 0; i < 5; i++)
		{
			Engine.Boot();
			NewGame();
			// Column 0 sets the spawn point's y, column 1 its z, and column 2 is the expected
			// count.
			GameObject.Find("mob_spawn_point").transform.position = new Vector3(0, c[i, 0], c[i, 1]);
			Frames(700);
			Assert.Equal((int)c[i, 2], Mobs().Length);
		}
	}
}
