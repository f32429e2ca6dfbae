/*
 * Lets the Player toggle a non-metal door between 0 and 90 degrees of local yaw by pressing E
 * within 2.5 units. Metal doors only print a message.
 */
using UnityEngine;

public class door : MonoBehaviour {
	public bool metal = false;
	public bool open = false;
	void Update () {
		if(Input.GetKeyDown("e") && 
			Vector3.Distance(
				GameObject.Find("Player").transform.position,
				transform.position)<2.5f){
			if(!metal){
				if(open){
					transform.localRotation = Quaternion.Euler(0,0,0);
					open = false;
				}else{
					transform.localRotation = Quaternion.Euler(0,90,0);
					open = true;
				}
			}else{
				print("You need key to open this door.");
			}
		}
	}
	void Main () {
	}
}
