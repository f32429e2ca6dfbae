/*
 * Runs a boss that faces the player, loops idle frames, summons slimes and dies after a short
 * delay. maxHealth, read once in Start, lets each FixedUpdate turn current health into a
 * percentage that picks the summoning mode. Once health reaches zero, boolActionDeath stops
 * everything but the death sequence.
 */
using UnityEngine;
using System;

[Serializable]
public class mobBoss_slime_king: MonoBehaviour{
	public float speed= 1.5f;
	public GameObject plane;
	public Texture[] sides;
	public Renderer rndr;
	public GameObject slime;
	
	private float idleTime;
	private float spawnTime;
	private float atkTime;
	private float agrTime;
	private bool boolAtk;
	private bool boolActionDeath;
	private bool boolDeath;
	
	private float maxHealth;
	public GameObject[] slimes;
	
	void Main(){
		slimes = new GameObject[5];
	}
	
	void Start(){
		maxHealth=(gameObject.GetComponent("mob") as mob).health;
	}
	
	void FixedUpdate(){
		var mob = gameObject.GetComponent("mob") as mob;
		var player = GameObject.Find("Player");
		transform.LookAt(player.transform.position);
		// Zeroing the x and then the z quaternion components leaves only y and w, so the boss
		// turns about the vertical axis rather than tilting toward the player.
		transform.rotation=new Quaternion(0,transform.rotation.y,transform.rotation.z,transform.rotation.w);
		transform.rotation=new Quaternion(transform.rotation.x,transform.rotation.y,0,transform.rotation.w);
		if(mob.health <= 0){
			boolActionDeath=true;
			// agrTime starts at 0, so the first dying step plays the death frames and pushes
			// agrTime 0.3 s ahead. The check below fails until then; after that, experience is
			// granted and the boss is removed.
			if(agrTime<Time.time){
				plane.renderer.material.mainTextureOffset=new Vector2(plane.renderer.material.mainTextureOffset.x,1);
				plane.animation["mob_4f-anim"].speed=0.2f;
				plane.animation.Play("mob_4f-anim");
				if(!boolDeath){
					agrTime=Time.time+0.3f;
					boolDeath=true;
				}
			}
			if(agrTime<Time.time){
				player.SendMessage("AddExp",Mathf.Pow(1.08f,mob.depth+1));
				Destroy(gameObject);
				enabled = false;
			}
		}
		if(!boolActionDeath){
		if(!plane.animation.isPlaying){
			if(idleTime<Time.time){
				plane.renderer.material.mainTextureOffset=new Vector2(plane.renderer.material.mainTextureOffset.x,0.75f);
				idleTime=Time.time+3+UnityEngine.Random.Range(0f,3f);
				plane.animation["mob_4f-anim"].speed=0.2f;
			}
			else{
				plane.renderer.material.mainTextureOffset=new Vector2(plane.renderer.material.mainTextureOffset.x,0.5f);
				plane.animation["mob_4f-anim"].speed=0.4f;
			}
			plane.animation.Play("mob_4f-anim");
		}
		var hp_perc = ((mob.health / maxHealth)*100);
		// Above 25% health (for example 30 of 100), three slimes spawn every 10 s. Otherwise one
		// slime spawns every 2.5 s into the first free of five slots, and the timer resets even
		// when all five slots are full.
		if(hp_perc > 25){
			if(spawnTime<Time.time){
				plane.renderer.material.mainTextureOffset=new Vector2(plane.renderer.material.mainTextureOffset.x,0.25f);
				plane.animation["mob_4f-anim"].speed=0.4f;
				plane.animation.Play("mob_4f-anim");
				Instantiate(slime, transform.position+new Vector3(1.5f,-1,1.5f),Quaternion.identity);
				Instantiate(slime, transform.position+new Vector3(-1.5f,-1,1.5f),Quaternion.identity);
				Instantiate(slime, transform.position+new Vector3(0,-1,-1.5f),Quaternion.identity);
				spawnTime=Time.time+10;
			}
		}
		else{
			if(spawnTime<Time.time){
				for(var i = 0; i < 5; i++){
					if(slimes[i]==null){
						slimes[i] = Instantiate(slime, transform.position,Quaternion.identity) as GameObject;
						break;
					}
				}
				spawnTime=Time.time+2.5f;
			}
		}
		}
	}
}
