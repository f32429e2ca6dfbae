/*
 * Destroys the object once the Player leaves a box around it: more than 55 units away on x or z,
 * or more than 6 on y.
 */
using UnityEngine;

public class block : MonoBehaviour {
	private Transform ply;
	void Start () {
		// The Player is looked up only here, so a block created before the Player exists is never
		// removed.
		if(GameObject.Find("Player")) 
			ply = GameObject.Find("Player").transform;
	}
	
	void Update () {
		if(ply){
			if(ply.position.x>transform.position.x+55 || 
			   ply.position.z>transform.position.z+55 || 
			   ply.position.x<transform.position.x-55 || 
			   ply.position.z<transform.position.z-55 || 
			   ply.position.y<transform.position.y-6 ||
			   ply.position.y>transform.position.y+6){
				Destroy(gameObject);
			}
		}
	}
	void Main () {
	}
}
