/*
 * Runs one boss fight once the arena is spawned: Start moves the player in and spawns one of two
 * bosses, Update opens the arena after that boss is gone, and OnGUI draws the boss health bar
 * meanwhile.
 */
using UnityEngine;

public class boss_arena : MonoBehaviour {
	public GameObject arena;
	public boss_exit exitTrigger;
	public GameObject gate;
	public Transform boss_spawn_point;
	public GameObject[] bosses;
	public GameObject[] chest;
	public Texture[] healthbar;

	private GameObject boss;
	private float guiScale=1;
	private int r;

	public virtual void  Start (){
		if(PlayerPrefs.GetFloat("guiScale") != 0)	guiScale = PlayerPrefs.GetFloat("guiScale");
		// The player's position is handed to the exit trigger before teleporting, so boss_exit can
		// return them there.
		exitTrigger.backPoint = GameObject.Find("Player").transform.position;
		GameObject.Find("Player").transform.position = transform.position;
		GameObject.Find("Player").transform.rotation = transform.rotation;
		// Random.Range with ints excludes the maximum, so r is 0 or 1 and chooses boss, chest and
		// healthbar pair alike.
		r = Random.Range(0,2);
		boss = Instantiate(bosses[r], boss_spawn_point.position, Quaternion.identity) as GameObject;
		switch(r){
		case 0: 
			chest[0].SetActive(true);
			break;
		case 1: 
			chest[1].SetActive(true);
			break;
		}
	}
	
	public virtual void  Update (){
		// A destroyed boss compares as null; the arena then animates, the gate becomes a passable
		// trigger, and this component removes itself so this runs once.
		if(!boss){
			arena.animation.Play();
			gate.collider.isTrigger = true;
			Destroy(this);
		}
	}

	public virtual void  OnGUI (){
		if(!boss) return;
		var health = (boss.GetComponent(typeof(mob)) as mob).health;
		var maxHealth = (boss.GetComponent(typeof(mob)) as mob).maxHealth;
		// Fill width is 320 * health / maxHealth, e.g. 50 of 200 gives 80 before scaling; the
		// frame at r*2+1 is drawn after, on top.
		GUI.DrawTexture(new Rect((Screen.width/2 - 160*guiScale), 50*guiScale, (320f/maxHealth*health)*guiScale, 64*guiScale), healthbar[r*2+0]);
		GUI.DrawTexture(new Rect((Screen.width/2 - 160*guiScale), 50*guiScale, 320*guiScale, 64*guiScale), healthbar[r*2+1]);
	}
}
