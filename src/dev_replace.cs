/*
 * Spawns go 1.2 units below this object on Start, with its rotation.
 */
using UnityEngine;


public class dev_replace : MonoBehaviour {

	public GameObject go;

	public virtual void  Start (){
		Instantiate(go, transform.position - new Vector3(0,1.2f,0), transform.rotation);
		
	}
}
