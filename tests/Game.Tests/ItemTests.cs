/*
 * Starts a game and caches the item library and map generator. Depth sets the generator's offset2
 * z, which the tests use as the depth for generated items. They check id-to-name tables, stat
 * strings, gear rolls by depth and rarity, and food and artefact bonuses.
 */
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
	_itemLibrary lib;
	map_generator gen;

	public ItemTests()
	{
		NewGame();
		lib = GameObject.Find("_itemLibrary").GetComponent<_itemLibrary>();
		gen = GameObject.Find("_mapGenerator").GetComponent<map_generator>();
	}

	void Depth(float z) { gen.offset2 = new Vector3(0, 0, z); }

	[Fact]
	public void IdRangesPickTables()
	{
		int[] ids = { 1, 11, 1000, 1013, 2001, 3000, 4003, 6001 };
		string[] names = { "Bread", "Elixir of Swiftness", "Short Sword", "Bone Scythe", "Iron Helm", "Leather Vest", "Old Charm", "Boss Key" };
		// EndsWith allows the rarity prefixes that generated names can carry, such as "Worst ".
		for (int i = 0; i < ids.Length; i++) Assert.EndsWith(names[i], lib.GetItem(ids[i]).name);
		Assert.Equal("r,1", lib.GetItem(1).xStats);
		Assert.Equal("r,1,cnt,1", lib.GetItem(6011).xStats);
	}

	[Fact]
	public void GearRollsDepthAndRarity()
	{
		Depth(8);
		float top = 0;
		for (int n = 0; n < 30; n++)
		{
			var x = lib.GetItem(1000).xStats.Split(',');
			// At Depth(8) the prefix reads d,9, so the d field is depth plus one; Depth(0) gives
			// d,1 below.
			Assert.Equal("d,9,r", string.Join(",", x, 0, 3));
			float ad = float.Parse(x[System.Array.IndexOf(x, "ad") + 1]);
			Assert.InRange(ad, 1, 4);
			top = System.Math.Max(top, ad);
		}
		Assert.True(top > 2);
		Depth(0);
		bool worst = false, best = false;
		for (int s = 0; s < 2000 && !(worst && best); s++)
		{
			var it = lib.GetItem(2000);
			if (it.name.StartsWith("Worst ")) { worst = true; Assert.StartsWith("d,1,r,0", it.xStats); Assert.True(float.Parse(it.xStats.Split(',')[^1]) < 0.52f); }
			if (it.name.StartsWith("Ultimate ")) { best = true; Assert.StartsWith("d,1,r,5,", it.xStats); }
		}
		Assert.True(worst && best);
	}

	[Fact]
	public void FoodHealsMoreWithDepthAndArtefactsAddBonus()
	{
		Assert.Equal("r,1,hp,50", lib.GetItem(2).xStats);
		Depth(10);
		// Food 2 heals 50 at depth 0 and 81 at depth 10.
		Assert.Equal("r,1,hp,81", lib.GetItem(2).xStats);
		Depth(0);
		var a = lib.GetItem(4000).xStats.Split(',');
		Assert.Equal("str", a[2]);
		Assert.InRange(int.Parse(a[3]), 3, 5);
	}
}
