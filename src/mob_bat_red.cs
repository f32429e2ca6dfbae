/*
 * Drives a slower bat that lunges. Within 2.5 units it bites like the others; beyond that, when
 * the player is in sight, it alternates a strong forward impulse with a slow walk. atkTime is
 * shared by both attacks, so a bite also delays the next lunge and vice versa, and idle frames
 * wait on it too.
 */
using UnityEngine;
using System;

[Serializable]
public class mob_bat_red: MonoBehaviour{
	public float speed= 0.8f;
	public GameObject plane;
	public Renderer rndr;
	
	private float idleTime;
	private float atkTime;
	
	void FixedUpdate(){
		var mob = gameObject.GetComponent("mob") as mob;
		var player = GameObject.Find("Player");
		transform.LookAt(player.transform.position);
		if(Vector3.Distance(player.transform.position, transform.position) <= 2.5){
			rigidbody.constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ;
			if(atkTime<Time.time && (player.GetComponent("Player") as Player).health > 0){
				player.SendMessage("AddDmg",mob.attack);
				TeraFunc.PlaySound(mob.clips[0],1);
				plane.renderer.material.mainTextureOffset=new Vector2(plane.renderer.material.mainTextureOffset.x,1);
				plane.animation["mob_4f-anim"].speed=0.5f;
				plane.animation.Play("mob_4f-anim");
				atkTime=Time.time+1.5f;
			}
		}
		else if(Mathf.Abs(player.transform.position.y - transform.position.y) < 2){
			RaycastHit hit;
			if (Physics.Raycast (transform.position, transform.forward, out hit, Mathf.Infinity)){ 
				if(hit.collider.gameObject.tag=="Player"){
					if(atkTime<Time.time){
						rigidbody.constraints=RigidbodyConstraints.None;
						// The impulse is speed times 10, which is 8 with the default 0.8. atkTime
						// moves 5 s ahead, so between lunges the else branch keeps a steady 0.8
						// velocity.
						rigidbody.AddForce(transform.forward*speed*10,ForceMode.Impulse);
						plane.renderer.material.mainTextureOffset=new Vector2(plane.renderer.material.mainTextureOffset.x,1);
						plane.animation["mob_4f-anim"].speed=0.5f;
						plane.animation.Play("mob_4f-anim");
						atkTime=Time.time+5;
					}
					else{
					rigidbody.constraints=RigidbodyConstraints.None;
					rigidbody.velocity=transform.forward*speed;
					}
				}
			}
		}
		// After a lunge, this holds the idle frames back for the whole 5 s cooldown.
		if(!plane.animation.isPlaying){
			if(atkTime<Time.time){
				plane.renderer.material.mainTextureOffset=new Vector2(plane.renderer.material.mainTextureOffset.x,0.5f);
				plane.animation["mob_4f-anim"].speed=0.5f;
				plane.animation.Play("mob_4f-anim");
			}
		}
		if(mob.health<=0){
			// A drop needs 61 to 99 out of 0 to 99, a 39% chance.
			if(UnityEngine.Random.Range(0, 100)>60){
				var obj=Instantiate(mob.loot, transform.position+new Vector3(0,1,0),Quaternion.identity) as GameObject;
				(obj.GetComponent("item_drop") as item_drop).id=TeraFunc.rndChoose(new int[]{1,6004,4000,4001,4002});
			}
			player.SendMessage("AddExp",Mathf.Pow(1.08f,mob.depth+1));
			Destroy(gameObject);
			enabled = false;
		}
		
	}
	
}
