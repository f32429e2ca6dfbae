/*
 * Start a new game, place the player with At, and check doors, pickups, full-inventory refusal,
 * fireball damage and range, and texture loading from the textures folder.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class WorldTests : InGameTest
{
	static void Turned(string door, float y)
	{
		// Compares components exactly rather than by angle, so the door must land precisely on the
		// Euler yaw.
		var q = F(door).transform.localRotation;
		var e = Quaternion.Euler(0, y, 0);
		Assert.Equal(new[] { e.x, e.y, e.z, e.w }, new[] { q.x, q.y, q.z, q.w });
	}

	static void E() { Engine.Key("e"); Frames(1); }

	[Fact]
	public void DoorsOpenWithEWithinReachUnlessMetal()
	{
		NewGame();
		// At x 18 the door toggles between 90 and 0 degrees. Stepping 0.6 back in z puts it out of
		// reach, and the metal door at x 24 stays shut and logs a key message.
		At(18, 0, 0);
		E();
		Turned("door", 90);
		E();
		Turned("door", 0);
		At(18, 0, -0.6f);
		E();
		Turned("door", 0);
		At(24, 0, 0);
		E();
		Turned("metal_door", 0);
		Assert.Contains("You need key to open this door.", log);
	}

	[Fact]
	public void GatherAndDropPutTheirItemInTheInventory()
	{
		NewGame();
		Frames(25);
		// Using from z -1 gathers nothing, while from z 0 it puts 6001 in slot 0 and swaps the
		// texture to "gathered". A drop is ignored from 1.2 away and taken into slot 1 from 0.
		At(12, 0, -1);
		Use();
		Assert.Equal(0, Ply.inventory[0]);
		At(12, 0, 0);
		Use();
		Assert.Equal(6001, Ply.inventory[0]);
		Assert.Equal("gathered", F("gather_item").renderer.material.mainTexture.name);
		var drop = Spawn("item_drop", 0, 1, 2);
		drop.GetComponent<item_drop>().id = 6004;
		At(0, 0, -1.2f);
		Use();
		Assert.True(drop);
		At(0, 0, 0);
		Use();
		Assert.False(drop);
		Assert.Equal(6004, Ply.inventory[1]);
	}

	[Fact]
	public void AFullInventoryRefuses()
	{
		NewGame();
		Frames(25);
		// Eight items of 6000 fill the inventory, so neither the drop nor the gather item is
		// taken, and the gather item's texture is left unchanged.
		for (int i = 0; i < 8; i++) Ply.PutItem(6000);
		var drop = Spawn("item_drop", 0, 1, 2);
		drop.GetComponent<item_drop>().id = 6004;
		Frames(1);
		Use();
		Assert.True(drop);
		At(12, 0, 0);
		Use();
		Assert.DoesNotContain(6001, Ply.inventory);
		Assert.DoesNotContain(6004, Ply.inventory);
		Assert.NotEqual("gathered", F("gather_item").renderer.material.mainTexture?.name);
	}

	[Fact]
	public void FireballHurtsMobsByDepthAndFlies8Units()
	{
		NewGame();
		Frames(25);
		Assert.Equal(92, Ply.health);
		Assert.Null(F("deathball"));
		Map.offset2 = new Vector3(0, 0, 2);
		At(3, 0, 0);
		var mob = Spawn("mob_skeleton", 3, 1, 5).GetComponent<mob>();
		Engine.Button("Fire1");
		Frames(26);
		// The mob starts at 30 health and loses 12.1 within three decimals. The shot fired with
		// the mob far away still exists after 40 frames and is gone by 42.
		Assert.Equal(30 - 12.1f, mob.health, 3);
		Assert.Null(F("fireball(Clone)"));
		mob.transform.position = new Vector3(3, 1, 40);
		Engine.Button("Fire1");
		Frames(40);
		Assert.NotNull(F("fireball(Clone)"));
		Frames(2);
		Assert.Null(F("fireball(Clone)"));
	}

	[Fact]
	public void MaterialLoaderTakesPngsFromTexturesAndFallsBack()
	{
		var dir = Application.dataPath + "/textures/";
		var png = dir + "wall.png";
		bool had = Directory.Exists(dir);
		Directory.CreateDirectory(dir);
		var head = new byte[24];
		// Only bytes 19 and 23 are set, and the loader reads them as a 16×8 texture, as the assert
		// below checks.
		head[19] = 16;
		head[23] = 8;
		File.WriteAllBytes(png, head);
		try
		{
			NewGame();
			Frames(5);
		}
		finally
		{
			// Deleting in finally leaves no file behind even if loading throws, and the folder is
			// removed only when this test created it.
			File.Delete(png);
			if (!had) Directory.Delete(dir);
		}
		var m = F("walls").renderer.sharedMaterials;
		Assert.Equal(new[] { 16, 8 }, new[] { m[0].mainTexture.width, m[0].mainTexture.height });
		Assert.Equal(FilterMode.Point, m[0].mainTexture.filterMode);
		// Materials with no png in the folder fall back to textures named after the material with
		// "_default".
		Assert.Equal(new[] { "ceil_default", "floor_default", "floor-wood_default" }, new[] { m[1].mainTexture.name, m[2].mainTexture.name, m[3].mainTexture.name });
	}
}
