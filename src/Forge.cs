/*
 * Animates the forge's second material by flipping its texture offset.
 */
using UnityEngine;

public class Forge : MonoBehaviour {
	private Player ply;


	public virtual void  Start (){		if(GameObject.Find("Player"))			ply = (GameObject.Find("Player").GetComponent("Player") as Player);
	}
	
	public virtual void  FixedUpdate (){
	// Repeat(t*2,2) cast to int alternates 0 and 1 each half second, giving offsets 0 and 0.5.
	renderer.materials[1].SetTextureOffset("_MainTex", new Vector2(0.5f*(int)Mathf.Repeat(Time.time*2,2),0));
	}
}
