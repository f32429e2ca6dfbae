/*
 * Runs an egg that hatches worms when the player comes near, or gives experience when killed, then
 * removes itself after one second. The block flag makes those outcomes exclusive and one-shot:
 * hatching sets it, so a hatched egg never pays out, and dying sets it so the death branch runs
 * only once.
 */
using UnityEngine;
using System;

[Serializable]
public class mob_egg: MonoBehaviour{
	public GameObject plane;
	public GameObject worm;
	
	private float idleTime;
	[HideInInspector] public float atkTime;
	private int worms;
	
	private bool block;
	
	void Start(){
		plane.animation["mob_4f-anim"].speed=0.2f;
		// Integer Range excludes the upper bound, so each egg holds 1 or 2 worms.
		worms=UnityEngine.Random.Range(1,3);
		rigidbody.constraints = RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ;
	}
	
	void FixedUpdate(){
		var mob = gameObject.GetComponent("mob") as mob;
		var player = GameObject.Find("Player");
		transform.LookAt(player.transform.position);
		if(Vector3.Distance(player.transform.position, transform.position) < 2.5){
			if(Mathf.Abs(player.transform.position.y  - transform.position.y)<2){
				RaycastHit hit;
				if (Physics.Raycast (transform.position, transform.forward, out hit, Mathf.Infinity)){ 
					if(hit.collider.gameObject.tag=="Player" && !block){
						plane.renderer.material.mainTextureOffset=new Vector2(plane.renderer.material.mainTextureOffset.x,0.5f);
						plane.animation.Play("mob_4f-anim");
						// Destruction is delayed 1 s so the hatch frames can play; block keeps it
						// from hatching again meanwhile.
						Destroy(gameObject,1);
						block = true;
						for(var i = 0; i < worms; i++){
							// Each worm lands within 0.5 units of the egg in x and z, starts at
							// half size with 3 health, and waits 1.5 to 2.5 s before its first
							// attack.
							var temp = Instantiate(worm, transform.position+new Vector3(UnityEngine.Random.Range(-0.5f,0.5f),0,UnityEngine.Random.Range(-0.5f,0.5f)),Quaternion.identity) as GameObject;
							(temp.GetComponent("mob") as mob).health=3;
							temp.transform.localScale=new Vector3(0.5f,0.5f,0.5f);
							(temp.GetComponent("mob_worm") as mob_worm).atkTime=Time.time+1+UnityEngine.Random.Range(0.5f,1.5f);
						}
					}
				}
			}
		}
		if(!plane.animation.isPlaying){
			plane.animation.Play("mob_4f-anim");
		}
		if(mob.health<=0 && !block){
			if(UnityEngine.Random.Range(0, 100)>60){
				// Eggs scaled to 0.5 or less never drop loot. The experience below is multiplied
				// by the x scale, so a half-size egg gives half.
				if(transform.localScale.x > 0.5){
					var obj=Instantiate(mob.loot, transform.position+new Vector3(0,1,0),Quaternion.identity) as GameObject;
					(obj.GetComponent("item_drop") as item_drop).id=TeraFunc.rndChoose(new int[]{1,1,4000,4001,4002});
				}
			}
			player.SendMessage("AddExp",(Mathf.Pow(1.08f,mob.depth+1)*transform.localScale.x));
			plane.renderer.material.mainTextureOffset=new Vector2(plane.renderer.material.mainTextureOffset.x,0.5f);
			plane.animation.Play("mob_4f-anim");
			Destroy(gameObject,1);
			block = true;
		}
	}
}
