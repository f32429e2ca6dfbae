/*
 * Opens the boss arena: using the door while holding item 6001 consumes it, starts the fade and
 * animation, and 1.1 s later Arena pauses map generation, spawns boss_room 10 units above the door
 * and removes this component.
 */
using UnityEngine;

public class Boss_door : MonoBehaviour {
	public GameObject boss_room;
	private Player ply;
	public virtual void  Start (){	if(GameObject.Find("Player"))			ply = (GameObject.Find("Player").GetComponent("Player") as Player);}

	public virtual void  OnMouseOver (){
		// The swingDelay and boss_fade checks keep a second press from consuming another item
		// before Arena runs.
		if(Input.GetButtonDown("Use") && !(ply.swingDelay >= Time.time) && ply.FindItem(6001) && !ply.boss_fade){

			ply.boss_fade = true;
			ply.boss_fade_alpha = 0;
			animation.Play();
			ply.DestroyItem(6001);
			Invoke("Arena",1.1f);
		}
	}

	
	public virtual void  Arena(){
		var mapGenerator = (GameObject.Find("_mapGenerator").GetComponent("map_generator") as MonoBehaviour);
		mapGenerator.enabled = false;
		GameObject arena = Instantiate(boss_room,transform.position + new Vector3(0,10,0), Quaternion.identity) as GameObject; 		arena.SetActive(true);
		ply.boss_fade = false;
		Destroy(this);
	}
}
