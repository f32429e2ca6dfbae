/*
 * Gives the material a random entry of textures on Start.
 */
using UnityEngine;

public class randomTex : MonoBehaviour {

	public Texture[] textures;
	
	public virtual void  Start (){
	renderer.material.mainTexture = textures[Random.Range(0, textures.Length)];
	}
	
	public virtual void  Update (){
	
	}

}
