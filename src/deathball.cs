/*
 * A projectile that chases the Player by pushing itself forward every frame and damages the Player
 * on touching it. Any trigger contact destroys it.
 */
using UnityEngine;

public class deathball : MonoBehaviour {
	public Animation anim;
	public float speed = 5;
	public float damage = 8;
	void Start () {
		// Damage grows with the starting z: at z 22 it is 8 times 2, so 16.
		damage = 8*(transform.position.z/22+1);
		anim["mob_4f-anim"].speed = .75f;
	}
	
	void Update () {
		GameObject ply = GameObject.Find("Player");
		transform.LookAt(ply.transform.position);
		rigidbody.AddForce(transform.forward*speed,ForceMode.Impulse);
		if(!anim.isPlaying) anim.Play();
	}
	
	void OnTriggerEnter(Collider col){
		GameObject ply = GameObject.Find("Player");
		print(col.gameObject.tag);
		
		if(col.gameObject.tag == "Player"){
			ply.SendMessage("AddDmg",damage);
		}
		Destroy(gameObject);
	}
	void Main () {
	}
}
