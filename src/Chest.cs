/*
 * Rolls three item ids for the chest on Start by depth or boss type, resolves them through the
 * item library, and opens the chest menu when the player uses it.
 */
using UnityEngine;

public class Chest : MonoBehaviour {
	public int[] item;
	public Item[] cItem;
	public bool library;
	public chestTypeC chestType;
	
	private Player ply;

	public Chest(){
	chestType = chestTypeC.None;
		}

	public virtual void  Start (){
		if(GameObject.Find("_itemLibrary")){
			var lib = (GameObject.Find("_itemLibrary").GetComponent("_itemLibrary") as _itemLibrary);
			// Only cItem is allocated here, so item must already hold at least three entries.
			cItem = new Item[3];
			// Tier grows by one per 5 units of depth: y = -37 gives 1 + 7 = 8, so the lvl > 7 list
			// applies. Later checks overwrite earlier ones, so the deepest matching tier wins and
			// the boss chest types override every tier.
			var lvl = 1+Mathf.Floor(Mathf.Abs(transform.position.y)/5);
			for(int i = 0; i < 3; i++){
				if(lvl <= 2)	item[i] = TeraFunc.rndChoose(new int[]{1,2,3,4,5,1000,1001,6000,4003});
				if(lvl > 2)		item[i] = TeraFunc.rndChoose(new int[]{1,2,3,4,5,1000,1001,1004,6000,4000,4001,4002});
				if(lvl > 5)		item[i] = TeraFunc.rndChoose(new int[]{1,2,3,4,5,1007,1010,1004,6000,6007,6006,4000,4001,4002,4003,4004});
				if(lvl > 7)		item[i] = TeraFunc.rndChoose(new int[]{1,2,3,4,5,3000, 2000,1008,1009,1010,1011,1004,6000,6007,6006,4000,4001,4002,4003,4004});
				if(chestType == chestTypeC.BossSlime) item[i] = TeraFunc.rndChoose(new int[]{0,1,2,3,8,9,10,11,6000,6002,1012,3000, 2000,2001});
				if(chestType == chestTypeC.BossLich) item[i] = TeraFunc.rndChoose(new int[]{0,1,2,3,8,9,10,11,6000,6002,1013,3001,3000, 2000});
				// Id 0 leaves that slot's Item null.
				if(item[i] != 0)	cItem[i] = lib.GetItem(item[i]);
			}
			// Random.Range(0,100) yields 0 to 99, so only 96 to 99 pass, a 4 in 100 chance of 6005
			// in the middle slot.
			if(library){	
				if(Random.Range(0,100) > 95)
					item[1] = 6005;
				cItem[1] = lib.GetItem(item[1]);
			}
		}
		if(GameObject.Find("Player"))			ply = (GameObject.Find("Player").GetComponent("Player") as Player);
	}
	
	public virtual void  OnMouseOver (){
		// Opening sets timeScale to 0, frees the cursor and stops both MouseLook components; the
		// 0.2 s swingDelay blocks an immediate repeat.
		if(Input.GetButtonDown("Use") && !(ply.swingDelay >= Time.time)){
			ply.chest = this;
			ply.swingDelay = Time.time+0.2f;
			ply.menu = 3;
			(ply.GetComponent("MouseLook") as MonoBehaviour).enabled = false;
			(Camera.main.gameObject.GetComponent("MouseLook") as MonoBehaviour).enabled = false;
			Time.timeScale = 0;
			Screen.lockCursor = false;
		}
	}
}
