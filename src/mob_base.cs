/*
 * Controls a melee mob that faces the player, bites when close, chases when it can see the player,
 * and drops loot and experience on death. All timing hangs on atkTime: it spaces out attacks, and
 * idle frames only restart once it has passed.
 */
using UnityEngine;
using System;

[Serializable]
public class mob_base: MonoBehaviour{
	public float speed= 1.5f;
	public GameObject plane;
	public Texture[] sides;
	public Renderer rndr;
	
	private float idleTime;
	private float atkTime;
	
	void FixedUpdate(){
		var mob = gameObject.GetComponent("mob") as mob;
		var player = GameObject.Find("Player");
		transform.LookAt(player.transform.position);
		// Within 2.5 units, horizontal movement is frozen so the mob holds still while attacking.
		// It attacks at most once per 1.5 s and only while the player's health is above zero.
		if(Vector3.Distance(player.transform.position, transform.position) <= 2.5){
			rigidbody.constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ;
			if(atkTime<Time.time && (player.GetComponent("Player") as Player).health > 0){
				(player.GetComponent("Player") as Player).hitConst=1;
				player.SendMessage("AddDmg",mob.attack);
				(player.GetComponent("Player") as Player).hitConst=1;
				TeraFunc.PlaySound(mob.clips[0],1);
				plane.renderer.material.mainTextureOffset=new Vector2(plane.renderer.material.mainTextureOffset.x,1);
				plane.animation["mob_4f-anim"].speed=0.5f;
				plane.animation.Play("mob_4f-anim");
				atkTime=Time.time+1.5f;
			}
		}
		else if(Mathf.Abs(player.transform.position.y - transform.position.y) < 2){
			RaycastHit hit;
			// The ray stops at the first collider ahead, so the mob only starts chasing when
			// nothing stands between it and the player.
			if (Physics.Raycast (transform.position, transform.forward, out hit, Mathf.Infinity)){ 
				if(hit.collider.gameObject.tag=="Player"){
					rigidbody.constraints=RigidbodyConstraints.None;
					rigidbody.velocity=transform.forward*speed;
				}
			}
		}
		if(!plane.animation.isPlaying){
			if(atkTime<Time.time){
				plane.renderer.material.mainTextureOffset=new Vector2(plane.renderer.material.mainTextureOffset.x,0.5f);
				plane.animation["mob_4f-anim"].speed=0.5f;
				plane.animation.Play("mob_4f-anim");
			}
		}
		if(mob.health<=0){
			// Range(0,100) yields 0 to 99, and only 61 to 99 pass, giving a 39% drop chance.
			if(UnityEngine.Random.Range(0, 100)>60){
				var obj=Instantiate(mob.loot, transform.position+new Vector3(0,1,0),Quaternion.identity) as GameObject;
				(obj.GetComponent("item_drop") as item_drop).id=TeraFunc.rndChoose(new int[]{1,6004});
			}
			player.SendMessage("AddExp",Mathf.Pow(1.08f,mob.depth+1));
			Destroy(gameObject);
			enabled = false;
		}
		
	}
}
