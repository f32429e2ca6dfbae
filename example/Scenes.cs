// The engine's part: builds scene 0 ("menu") and scene 1 ("dungeon") in code out of the game's
// classes, with the values an editor would set. Textures are blank placeholders.
using System;
using System.IO;
using UnityEngine;

public static class Scenes
{
	static bool registered;

	public static void Register()
	{
		// A second call returns here, so the levels are not added twice.
		if (registered) return;
		registered = true;
		// The order of AddLevel gives each scene its index; Player loads index 0 on escape and on
		// death.
		Engine.AddLevel("menu", Menu);
		Engine.AddLevel("dungeon", Dungeon);
	}

	/// <summary>
	/// These textures carry only a name, which GUI records and Inspect show.
	/// </summary>
	static Texture Tex(string name) { return new Texture { name = name }; }

	/// <summary>
	/// The parent is set first so that the position given is local to it; with no parent it is the
	/// world position.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float z, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Prefabs built here are templates for Instantiate, such as the fireball that Player fires and
	/// the mobs handed to map_generator.
	/// </summary>
	static GameObject Prefab(string name)
	{
		var go = new GameObject(name);
		Engine.MakePrefab(go);
		return go;
	}

	/// <summary>
	/// Colliders here are spheres of this radius, scaled by the object's largest scale axis.
	/// </summary>
	static void Body(GameObject go, float radius, bool trigger = false)
	{
		var c = go.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = trigger;
	}

	/// <summary>
	/// Animation's indexer adds the named state when it is missing, so this creates the state with
	/// a length of 1 and returns the component for inline use.
	/// </summary>
	static Animation Anim(GameObject go, string state)
	{
		var animation = go.AddComponent<Animation>();
		animation[state].length = 1;
		return animation;
	}

	static void Menu()
	{
		var menu = new GameObject("Menu").AddComponent<Menu>();
		menu.logo = Tex("logo");
		menu.images = new[] { Tex("hof_frame"), Tex("hof_line") };
		menu.help = new[] { Tex("help_keys"), Tex("help_story") };
		menu.buttons = new[] { new GUIStyle(), new GUIStyle() };
		menu.textStyle = new GUIStyle();
		menu.guiSkin = new GUISkin();
	}

	/// <summary>A mob prefab: its script, mob, Rigidbody, Collider, tag "Mob" and an animated "plane".</summary>
	static GameObject Mob<T>(string name, float health, float attack, GameObject loot) where T : MonoBehaviour
	{
		var go = Prefab(name);
		go.tag = "Mob";
		var script = go.AddComponent<T>();
		var m = go.AddComponent<mob>();
		// mob.Start takes maxHealth from health, so this is the full health unless it is changed
		// after Instantiate.
		m.health = health;
		m.attack = attack;
		m.loot = loot;
		// There is one attack clip, named after the prefab, for example "mob_rat_attack".
		m.clips = new[] { new AudioClip { name = name + "_attack" } };
		go.AddComponent<Rigidbody>();
		Body(go, 0.8f);
		var plane = Obj("plane", 0, 0, 0, go.transform);
		plane.AddComponent<Renderer>();
		Anim(plane, "mob_4f-anim");
		// T is known only as a MonoBehaviour, so the plane field is found by reflection; each
		// script type passed here needs a public field named plane, or GetField gives null and
		// SetValue throws.
		typeof(T).GetField("plane").SetValue(script, plane);
		return go;
	}

	static Chest ChestAt(string name, float x, float y, float z, Transform parent = null)
	{
		var go = Obj(name, x, y, z, parent);
		Body(go, 0.5f);
		go.AddComponent<Renderer>();
		var chest = go.AddComponent<Chest>();
		// Three item ids, all 0; Player sets a slot back to 0 once it takes that item.
		chest.item = new int[3];
		return chest;
	}

	/// <summary>Reads src/items.txt ("id|name|description|stats") into the library's tables.</summary>
	static void Library()
	{
		var lib = new GameObject("_itemLibrary").AddComponent<_itemLibrary>();
		var tables = new System.Collections.Generic.List<Item>[7];
		for (int t = 0; t < 7; t++) tables[t] = new System.Collections.Generic.List<Item>();
		// The file is read from the program's own directory; lines with fewer than four '|' fields
		// are skipped, and fields past the fourth are ignored.
		foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "items.txt")))
		{
			var f = line.Split('|');
			if (f.Length < 4) continue;
			// The id's thousands digit picks the table: "6001|..." goes to table 6, which becomes
			// other. Ids must lie below 7000 to fit the seven tables.
			tables[int.Parse(f[0]) / 1000].Add(new Item { name = f[1], description = f[2], stats = f[3], texture = Tex(f[1]), inv_texture = Tex(f[1]) });
		}
		// Tables 0 to 4 become food, weapons, helm, armor and artefact, and table 6 becomes other.
		lib.food = tables[0].ToArray();
		lib.weapons = tables[1].ToArray();
		lib.helm = tables[2].ToArray();
		lib.armor = tables[3].ToArray();
		lib.artefact = tables[4].ToArray();
		lib.other = tables[6].ToArray();
	}

	static void Dungeon()
	{
		var fireball = Prefab("fireball");
		fireball.AddComponent<prop_fireball>();
		Body(fireball, 0.3f, true);
		fireball.AddComponent<Rigidbody>();
		var drop = Prefab("item_drop");
		drop.AddComponent<item_drop>();
		drop.AddComponent<Renderer>();
		Body(drop, 0.5f);

		var worm = Mob<mob_worm>("mob_worm", 10, 2, drop);
		// The worm prefab's worm field points at the prefab itself, and the egg's field points at
		// the same prefab.
		worm.GetComponent<mob_worm>().worm = worm;
		var egg = Mob<mob_egg>("mob_egg", 10, 0, drop);
		egg.GetComponent<mob_egg>().worm = worm;
		var slime = Mob<mob_slime>("mob_slime", 20, 4, drop);
		var skins = slime.GetComponent<mob_slime>();
		skins.skins = new[] { Tex("slime_green"), Tex("slime_blue"), Tex("slime_red"), Tex("slime_violet") };
		// Skins and colours are listed in the same order: green, blue, red, violet.
		skins.colors = new[] { new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 0, 0), new Color(0.5f, 0, 1) };
		var rat = Mob<mob_rat>("mob_rat", 10, 2, drop);
		var bat = Mob<mob_bat>("mob_bat", 10, 3, drop);
		var skeleton = Mob<mob_skeleton>("mob_skeleton", 30, 5, drop);
		var redBat = Mob<mob_bat_red>("mob_bat_red", 20, 5, drop);
		var mage = Mob<mob_skeleton_mage>("mob_skeleton_mage", 30, 6, drop);
		Mob<mob_base>("mob_base", 20, 4, drop);
		var king = Mob<mobBoss_slime_king>("mobBoss_slime_king", 120, 0, drop);
		// Doubling the scale doubles the collider too, so its 0.8 radius acts as 1.6.
		king.transform.localScale = new Vector3(2, 2, 2);
		king.GetComponent<mobBoss_slime_king>().slime = slime;
		// The inspector gives the king five empty slots.
		king.GetComponent<mobBoss_slime_king>().slimes = new GameObject[5];
		// The lich runs the skeleton mage script, with more health and attack and at double size.
		var lich = Mob<mob_skeleton_mage>("boss_lich", 150, 10, drop);
		lich.transform.localScale = new Vector3(2, 2, 2);

		var player = Obj("Player", 0, 0, 0);
		player.tag = "Player";
		var ply = player.AddComponent<Player>();
		ply.fireball = fireball;
		ply.overlay = Tex("blank");
		player.AddComponent<FPSController>();
		player.AddComponent<MouseLook>();
		player.AddComponent<Rigidbody>();
		Body(player, 0.5f);
		// The camera sits one unit above the player's origin, the same value given to FPSBobbing's
		// midpoint below.
		var cam = Obj("Main Camera", 0, 1, 0, player.transform);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The body keeps the default MouseX and turns left and right, while the camera pitches
		// with MouseY.
		cam.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
		cam.AddComponent<FPSBobbing>().midpoint = 1;

		// The generator gets six of the prefabs; the worm, the egg, mob_base and the two bosses
		// are left out.
		new GameObject("_mapGenerator").AddComponent<map_generator>().mobs = new[] { rat, bat, skeleton, slime, redBat, mage };
		Library();
		var sub = new GameObject("subLib").AddComponent<subLib>();
		sub.dungeon_room = new[] { Prefab("room_hall"), Prefab("room_cell") };
		sub.cave_room = new[] { Prefab("cave_hollow") };
		sub.cave_grass = new[] { Prefab("cave_grass") };
		var walls = Obj("walls", 30, 0, -6);
		walls.AddComponent<Renderer>().sharedMaterials = new[] { new Material { name = "wall" }, new Material { name = "ceil" }, new Material { name = "floor" }, new Material { name = "floor-wood" } };
		// The four textures follow the same order as the four materials above.
		walls.AddComponent<_materialLoader>().textures = new[] { Tex("wall_default"), Tex("ceil_default"), Tex("floor_default"), Tex("floor-wood_default") };

		// In front of the player, along x: chests, loot to gather, doors, the boss door.
		ChestAt("chest", 0, 1, 3);
		ChestAt("library_chest", 6, 1, 3).library = true;
		var gather = Obj("gather_item", 12, 1, 2);
		Body(gather, 0.5f);
		gather.AddComponent<Renderer>();
		var g = gather.AddComponent<gather_item>();
		g.crosshair = Tex("crosshair");
		g.texture = Tex("gathered");
		// By Library's thousands rule, id 6001 falls in table 6, the other table.
		g.itemId = 6001;
		Obj("door", 18, 0, 2).AddComponent<door>();
		Obj("metal_door", 24, 0, 2).AddComponent<door>().metal = true;

		var room = Obj("boss_room", 30, -50, 3);
		// The boss room waits inactive fifty units below; Boss_door holds a reference to it.
		room.SetActive(false);
		Anim(room, "open");
		var arena = room.AddComponent<boss_arena>();
		var exit = Obj("boss_exit", 0, 0, -5, room.transform);
		Body(exit, 1, true);
		arena.exitTrigger = exit.AddComponent<boss_exit>();
		arena.exitTrigger.arena = room;
		arena.arena = room;
		arena.gate = Obj("gate", 0, 0, -3, room.transform);
		Body(arena.gate, 1);
		arena.boss_spawn_point = Obj("boss_spawn_point", 0, 0, 8, room.transform).transform;
		// Bosses, chests and health bar textures share one order: the slime king first, then the
		// lich. The bar textures come two per boss, health and then frame.
		arena.bosses = new[] { king, lich };
		var slimeChest = ChestAt("chest_BossSlime", 0, 1, 3, room.transform);
		slimeChest.chestType = chestTypeC.BossSlime;
		var lichChest = ChestAt("chest_BossLich", 0, 1, 3, room.transform);
		lichChest.chestType = chestTypeC.BossLich;
		arena.chest = new[] { slimeChest.gameObject, lichChest.gameObject };
		arena.chest[0].SetActive(false);
		// Both reward chests start hidden.
		arena.chest[1].SetActive(false);
		arena.healthbar = new[] { Tex("slime_health"), Tex("slime_frame"), Tex("lich_health"), Tex("lich_frame") };
		var bossDoor = Obj("Boss_door", 30, 1, 3);
		Body(bossDoor, 0.5f);
		Anim(bossDoor, "open");
		bossDoor.AddComponent<Boss_door>().boss_room = room;

		// Behind the player, along x: the level's dressing and upkeep.
		var rooms = Obj("rooms", 0, 0, -6);
		Obj("placeholder_dungeon", 0, 0, 0, rooms.transform).AddComponent<placeholder>().substitutionType = "dungeon_room";
		// subLib gets no lava_room array here, unlike dungeon_room.
		Obj("placeholder_unknown", 3, 0, 0, rooms.transform).AddComponent<placeholder>().substitutionType = "lava_room";
		var random = Obj("basic_random", 6, 0, -6);
		var crate = Obj("crate", 0, 0, 0, random.transform);
		var barrel = Obj("barrel", 0, 0, 1, random.transform);
		crate.SetActive(false);
		// The crate and barrel start inactive and are handed to basic_random together.
		barrel.SetActive(false);
		random.AddComponent<basic_random>().gos = new[] { crate, barrel };
		var banner = Obj("randomTex", 9, 1, -6);
		banner.AddComponent<Renderer>();
		banner.AddComponent<randomTex>().textures = new[] { Tex("banner_red"), Tex("banner_blue") };
		var wep = Prefab("weapon");
		wep.AddComponent<cItem>();
		wep.AddComponent<Renderer>();
		var weapon = Obj("randomWeapon", 12, 0, -6).AddComponent<randomWeapon>();
		weapon.wep = wep;
		weapon.texture = new[] { Tex("dagger"), Tex("sword") };
		Obj("dev_replace", 15, 1.2f, -6).AddComponent<dev_replace>().go = Prefab("torch");
		Obj("block", 18, 0, -6).AddComponent<block>();
		Obj("advLookAt", 21, 1, -6).AddComponent<advLookAt>();
		var drip = Obj("water_drop", 24, 3, -6);
		Anim(drip, "drip");
		drip.AddComponent<water_drop>();
		var forge = Obj("Forge", 27, 0, -6);
		forge.AddComponent<Renderer>().sharedMaterials = new[] { new Material { name = "forge" }, new Material { name = "forge_fire" } };
		forge.AddComponent<Forge>();

		Obj("mob_spawn_point", 0, 0, -20).AddComponent<mob_spawn_point>();
		var ball = Obj("deathball", -6, 0, 0);
		Body(ball, 0.5f, true);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<deathball>().anim = Anim(ball, "mob_4f-anim");
	}
}
