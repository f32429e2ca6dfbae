/*
 * Returns the player from the arena on the first trigger entry, then fadeOut 1.1 s later
 * re-enables map generation and deletes the arena.
 */
using UnityEngine;

public class boss_exit : MonoBehaviour {
	public Vector3 backPoint;
	public GameObject arena;
	private bool used;
	private Player ply;

	public virtual void  OnTriggerEnter (){
		if(!used){
			ply = (GameObject.Find("Player").GetComponent("Player") as Player);
			ply.boss_fade = true;
			GameObject.Find("Player").transform.position = backPoint;
			Invoke("fadeOut",1.1f);
		}
		used = true;
	}
	
	public virtual void  fadeOut (){
		ply.boss_fade = false;
		(GameObject.Find("_mapGenerator").GetComponent("map_generator") as MonoBehaviour).enabled = true;
		Destroy(arena);
	}
}
