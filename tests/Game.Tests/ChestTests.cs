/*
 * Opening a chest pauses time, sets menu 3 and draws each item. Clicking an item moves it into the
 * inventory, and CLOSE restores time and both MouseLook scripts. Boss chests are checked over two
 * seeds, and the library chest under the default seed holds the tome.
 */
using UnityEngine;
using Xunit;

public class ChestTests : GameTest
{
	static Chest Find(string n) { var g = GameObject.Find(n); return g ? g.GetComponent<Chest>() : null; }

	[Fact]
	public void UseOpensTakeAndClose()
	{
		NewGame();
		var c = Find("chest");
		Assert.All(c.item, i => Assert.Contains(i, new[] { 1, 2, 3, 4, 5, 1000, 1001, 6000, 4003 }));
		Engine.Button("Use");
		Frames(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(3, Ply.menu);
		Assert.All(c.cItem, it => Assert.True(Drawn(it.name)));
		int id = c.item[0];
		Click(c.cItem[0].name);
		Assert.Equal(id, Ply.inventory[0]);
		Assert.Equal(0, c.item[0]);
		Assert.Null(c.cItem[0]);
		// After seven more PutItem calls, the second click is expected to leave the chest slot
		// unchanged.
		for (int i = 1; i < 8; i++) Ply.PutItem(1);
		id = c.item[1];
		Click(c.cItem[1].name);
		Assert.Equal(id, c.item[1]);
		Click("CLOSE");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Ply.menu);
		Assert.True(Ply.GetComponent<MouseLook>().enabled && Camera.main.GetComponent<MouseLook>().enabled);
	}

	[Fact]
	public void BossChestsDrawFromTheirPools()
	{
		int seen = 0;
		for (int s = 1; s < 3; s++)
		{
			Engine.Boot();
			UnityEngine.Random.seed = s;
			NewGame();
			Ply.PutItem(6001);
			Ply.transform.position = new Vector3(30, 0, 0);
			Engine.Button("Use");
			Frames(60);
			var c = Find("chest_BossSlime");
			int[] pool = { 0, 1, 2, 3, 8, 9, 10, 11, 6000, 6002, 1012, 3000, 2000, 2001 };
			// Bit 1 marks a slime chest and bit 2 a lich chest, so seeing both over seeds 1 and 2
			// gives 3.
			if (c) seen |= 1;
			else { c = Find("chest_BossLich"); pool = new[] { 0, 1, 2, 3, 8, 9, 10, 11, 6000, 6002, 1013, 3001, 3000, 2000 }; seen |= 2; }
			for (int i = 0; i < 3; i++)
			{
				Assert.Contains(c.item[i], pool);
				// An id of 0 is an empty slot and must pair with a null cItem.
				Assert.Equal(c.item[i] == 0, c.cItem[i] == null);
			}
		}
		Assert.Equal(3, seen);
	}

	[Fact]
	public void LibraryChestMayHoldTheTome()
	{
		NewGame();
		var c = Find("library_chest");
		Assert.Equal(6005, c.item[1]);
		Assert.Equal("Ancient Tome", c.cItem[1].name);
	}
}
