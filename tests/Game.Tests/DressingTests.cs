/*
 * Checks that starting the dungeon swaps placeholder dressing for random picks under the seed 1
 * that GameTest sets. There must be one room variant at (0, 0, -6), one crate or barrel, a banner
 * texture, and a broken weapon and torch at fixed spots. Other tests force basic_random's settings
 * and watch looping props over 450 frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DressingTests : InGameTest
{
	static string[] Names() { return Engine.Objects().Select(o => o.name).ToArray(); }

	[Fact]
	public void DressingIsReplacedAtStart()
	{
		NewGame();
		var rooms = F("rooms").transform;
		var room = Assert.Single(Engine.Objects(), o => o.transform.parent == rooms);
		Assert.Contains(room.name, new[] { "room_hall(Clone)", "room_cell(Clone)" });
		Near(new Vector3(0, 0, -6), room.transform.position);
		Assert.Single(Names(), n => n == "crate" || n == "barrel");
		Assert.NotNull(F("basic_random"));
		Assert.Contains(F("randomTex").renderer.material.mainTexture.name, new[] { "banner_red", "banner_blue" });
		var item = F("weapon(Clone)").GetComponent<cItem>().item;
		// Name and attack are joined, so a dagger must roll atk 2 and a sword atk 3.
		Assert.Contains(item.name + item.atk, new[] { "Broken Dagger2", "Broken Sword3" });
		Assert.Equal(item.name == "Broken Dagger" ? "dagger" : "sword", item.texture.name);
		Near(new Vector3(12, 0, -6), F("weapon(Clone)").transform.position);
		Near(new Vector3(15, 0, -6), F("torch(Clone)").transform.position);
		foreach (var gone in new[] { "placeholder_dungeon", "placeholder_unknown", "randomWeapon" }) Assert.Null(F(gone));
	}

	[Theory, InlineData(1, false), InlineData(4, true)]
	public void BasicRandomSpawnsAndMayDeleteItself(int seed, bool kept)
	{
		Click("NEW GAME");
		var r = F("basic_random").GetComponent<basic_random>();
		// Settings change between the click and the first frame, which NewGame would otherwise run
		// at once, so basic_random starts with them.
		r.spawnMode = r.deletionMode = true;
		r.gos = new[] { Engine.Prefab("torch") };
		Random.seed = seed;
		Frames(1);
		Assert.Equal(2, Names().Count(n => n == "torch(Clone)"));
		Assert.DoesNotContain("crate", Names());
		Assert.Equal(kept, F("basic_random") != null);
	}

	[Fact]
	public void UpkeepAndAnimation()
	{
		NewGame();
		var fire = F("Forge").renderer.sharedMaterials;
		var drip = F("water_drop").animation;
		Assert.True(drip.isPlaying);
		var starts = new System.Collections.Generic.List<float> { Time.time };
		for (int i = 0; i < 450; i++)
		{
			bool was = drip.isPlaying;
			Frames(1);
			if (drip.isPlaying && !was) starts.Add(Time.time);
			// Sampled every tenth frame, the second material's offset is 0 in the first half of
			// each second and 0.5 in the second half: 0 at time 2.3 and 0.5 at 2.7.
			if (i % 10 == 5) Assert.Equal(Time.time % 1 < 0.5f ? 0 : 0.5f, fire[1].mainTextureOffset.x);
		}
		Assert.Equal(0, fire[0].mainTextureOffset.x);
		Assert.InRange(starts.Count, 2, 4);
		Assert.All(starts.Zip(starts.Skip(1), (a, b) => b - a), d => Assert.InRange(d, 3, 6.1f));
		At(72, 5.9f, 48);
		Assert.NotNull(F("block"));
		At(74, 0, 0);
		Assert.Null(F("block"));
		At(0, 20, 0);
		var look = F("advLookAt").transform.rotation;
		// Zero x and z components mean a rotation about the y axis only.
		Assert.Equal(new[] { 0f, 0f }, new[] { look.x, look.z });
		Assert.NotEqual(0, look.y);
	}
}
