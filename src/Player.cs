/*
 * Keeps the player's run in fields and acts on them each frame. Fire1 spawns a fireball at the
 * main camera at most every half second, escape writes the run to the Save pref and returns to
 * scene 0, and the red hit and black boss overlays fade at one unit a second. The inventory is two
 * arrays kept slot for slot: ids in inventory and items in items. Death records the run in the
 * Hall of Fame prefs, clears Save and returns to scene 0, while Start restores Save through Load
 * when the load pref is 1.
 */
using UnityEngine;

/// <summary>
/// Player state: health, exp, inventory, chest menu (menu 3), Hall of Fame and Save.
/// </summary>
public class Player : MonoBehaviour {
	public float health = 100;
	public float hitConst;
	public float swingDelay;
	public Chest chest;
	public int menu;
	public bool boss_fade;
	public float boss_fade_alpha;
	public GameObject fireball;
	public Texture overlay;
	public float exp;
	public int kills;
	public float steps;
	public float playTime;
	// A slot is empty when its id is 0.
	public int[] inventory = new int[8];
	public Item[] items = new Item[8];

	private bool dead;

	public virtual void  Start (){
		// A level may be loaded while the chest menu had paused the game.
		Time.timeScale = 1;
		Screen.lockCursor = true;
		if(PlayerPrefs.GetInt("load") == 1 && !string.IsNullOrEmpty(PlayerPrefs.GetString("Save")))
			Load(PlayerPrefs.GetString("Save"));
	}

	public virtual void  Update (){
		if(Input.GetKeyDown("escape") && !dead){
			PlayerPrefs.SetString("Save", Save());
			Application.LoadLevel(0);
		}
		// Fires once Time.time passes swingDelay: a shot at 2.0 blocks the next one until after
		// 2.5.
		if(Input.GetButtonDown("Fire1") && menu == 0 && !(swingDelay >= Time.time)){
			Instantiate(fireball, Camera.main.transform.position, Camera.main.transform.rotation);
			swingDelay = Time.time+0.5f;
		}
		playTime += Time.deltaTime;
		// The red overlay's alpha falls by one per second: 1 becomes 0.5 after half a second, then
		// stays at 0.
		hitConst = Mathf.Clamp(hitConst - Time.deltaTime, 0, 1);
		if(boss_fade)	boss_fade_alpha = Mathf.Clamp(boss_fade_alpha + Time.deltaTime, 0, 1);
		else			boss_fade_alpha = Mathf.Clamp(boss_fade_alpha - Time.deltaTime, 0, 1);
	}

	public virtual void  FixedUpdate (){
		// Distance walked; teleports set the position and do not count.
		steps += rigidbody.velocity.magnitude * Time.deltaTime;
	}

	public virtual void  OnGUI (){
		GUI.Label(new Rect(10,10,300,20), "Health: "+(int)health+"  Exp: "+(int)exp);
		if(hitConst > 0){
			GUI.color = new Color(1,0,0,hitConst);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), overlay);
		}
		if(boss_fade_alpha > 0){
			GUI.color = new Color(0,0,0,boss_fade_alpha);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), overlay);
		}
		// Reset so that the menu buttons below are not tinted.
		GUI.color = Color.white;
		if(menu == 3){
			for(int i = 0; i < chest.cItem.Length; i++){
				if(chest.cItem[i] == null) continue;
				// The item stays in the chest when the inventory is full.
				if(GUI.Button(new Rect(Screen.width/2-100,Screen.height/2-60+i*30,200,25), chest.cItem[i].name) && Put(chest.item[i], chest.cItem[i])){
					// Reached only after a click and a successful Put, since && skips Put when
					// there is no click.
					chest.item[i] = 0;
					chest.cItem[i] = null;
				}
			}
			if(GUI.Button(new Rect(Screen.width/2-100,Screen.height/2+40,200,25), "CLOSE")){
				menu = 0;
				Time.timeScale = 1;
				(GetComponent("MouseLook") as MonoBehaviour).enabled = true;
				(Camera.main.gameObject.GetComponent("MouseLook") as MonoBehaviour).enabled = true;
				Screen.lockCursor = true;
			}
		}
	}

	public bool PutItem(int id){
		var lib = (GameObject.Find("_itemLibrary").GetComponent("_itemLibrary") as _itemLibrary);
		return Put(id, lib.GetItem(id));
	}

	/// <summary>
	/// Fills the first slot whose id is 0 and answers false when none is free.
	/// </summary>
	bool Put(int id, Item item){
		for(int i = 0; i < inventory.Length; i++)
			if(inventory[i] == 0){
				inventory[i] = id;
				items[i] = item;
				return true;
			}
		return false;
	}

	/// <summary>
	/// FindItem(0) is true whenever a slot is empty.
	/// </summary>
	public bool FindItem(int id){
		for(int i = 0; i < inventory.Length; i++)	if(inventory[i] == id) return true;
		return false;
	}

	/// <summary>
	/// Only the first slot holding the id is cleared.
	/// </summary>
	public void DestroyItem(int id){
		for(int i = 0; i < inventory.Length; i++)
			if(inventory[i] == id){
				inventory[i] = 0;
				items[i] = null;
				return;
			}
	}

	public virtual void  AddDmg (float dmg){
		health -= dmg;
		// dead keeps later hits from recording the run twice.
		if(health <= 0 && !dead){
			dead = true;
			Record();
			PlayerPrefs.SetString("Save", "");
			Application.LoadLevel(0);
		}
	}

	public virtual void  AddExp (float e){
		exp += e;
		kills++;
	}

	// Hall of Fame fields: date, depth, time, steps, '='-joined item names, kills.
	void Record (){
		// An offset2.z of 0 gives depth 1.
		int depth = (int)MapGen().offset2.z + 1;
		var lines = new System.Collections.Generic.List<string>();
		// At most four names are kept. Commas, underscores and equals signs are stripped because
		// they separate runs, fields and names in the record.
		for(int i = 0; i < inventory.Length && lines.Count < 4; i++)
			if(inventory[i] != 0 && items[i] != null)	lines.Add(items[i].name.Replace(",","").Replace("_","").Replace("=",""));
		// Time is shown as minutes and seconds: 125.7 seconds gives "2:05".
		var f = new string[]{ System.DateTime.Now.ToString("dd.MM.yyyy"), ""+depth,
			(int)(playTime/60) + ":" + ((int)playTime%60).ToString("00"), ""+(int)steps, string.Join("=", lines), ""+kills };
		var last = PlayerPrefs.GetString("HoFLast");
		var run = string.Join("_", f);
		var runs = (string.IsNullOrEmpty(last) ? run : run+","+last).Split(new char[]{','});
		// The newest run is put first, and only five runs are kept.
		if(runs.Length > 5) System.Array.Resize(ref runs, 5);
		PlayerPrefs.SetString("HoFLast", string.Join(",", runs));
		var best = PlayerPrefs.GetString("HoFBest").Split(new char[]{','});
		int bestDepth = 0;
		if(best.Length > 1)	int.TryParse(best[1], out bestDepth);
		// A run replaces the best only when it went strictly deeper; an empty HoFBest splits into
		// one part, so the depth to beat is 0.
		if(depth > bestDepth)	PlayerPrefs.SetString("HoFBest", string.Join(",", f));
	}

	// Save: health;exp;kills;steps;playTime;position;offset2; then id|name|description|stats|xStats per held slot.
	string Save (){
		var p = transform.position;
		var o = MapGen().offset2;
		// Invariant formatting keeps the decimal point a '.', so P reads the values back under any
		// locale.
		var s = F(health)+";"+F(exp)+";"+kills+";"+F(steps)+";"+F(playTime)+";"+F(p.x)+";"+F(p.y)+";"+F(p.z)+";"+F(o.x)+";"+F(o.y)+";"+F(o.z);
		// Only filled slots are written, so Load packs them from slot 0: items in slots 2 and 5
		// come back in slots 0 and 1.
		for(int i = 0; i < inventory.Length; i++)
			if(inventory[i] != 0 && items[i] != null)
				s += ";"+inventory[i]+"|"+items[i].name+"|"+items[i].description+"|"+items[i].stats+"|"+items[i].xStats;
		return s;
	}

	void Load (string save){
		var s = save.Split(new char[]{';'});
		health = P(s[0]);
		exp = P(s[1]);
		kills = int.Parse(s[2]);
		steps = P(s[3]);
		playTime = P(s[4]);
		transform.position = new Vector3(P(s[5]), P(s[6]), P(s[7]));
		MapGen().offset2 = new Vector3(P(s[8]), P(s[9]), P(s[10]));
		// Item entries past the inventory's length are ignored.
		for(int i = 11; i < s.Length && i-11 < inventory.Length; i++){
			var f = s[i].Split(new char[]{'|'});
			var item = new Item();
			item.name = f[1];
			item.description = f[2];
			item.stats = f[3];
			item.xStats = f[4];
			inventory[i-11] = int.Parse(f[0]);
			items[i-11] = item;
		}
	}

	map_generator MapGen (){ return GameObject.Find("_mapGenerator").GetComponent(typeof(map_generator)) as map_generator; }

	static string F (float f){ return f.ToString(System.Globalization.CultureInfo.InvariantCulture); }
	static float P (string s){ return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }
}
