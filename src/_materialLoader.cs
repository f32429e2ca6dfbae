/*
 * In a built player, replaces the textures of the renderer's first four shared materials with PNG
 * files from a textures folder under the data path. It loads wall, ceiling, floor and wooden
 * floor, in that order, into slots 0 to 3. Start runs as a coroutine and waits for each load
 * before starting the next. A missing file falls back to the matching entry of textures, and in
 * the editor nothing changes.
 */
using UnityEngine;
using System.Collections;

public class _materialLoader : MonoBehaviour {
	public Texture[] textures;
	Material[] materials;
	WWW w3;
	public IEnumerator Start(){
		if(!Application.isEditor){
			// Shared materials are edited, so every renderer using them shows the new textures.
			// The renderer needs at least four material slots.
			materials = renderer.sharedMaterials;

			w3 = new WWW("file:///" + Application.dataPath + "/textures/wall.png");
			yield return w3;
			if(System.IO.File.Exists(Application.dataPath+"/textures/wall.png")){
				materials[0].mainTexture = w3.texture;
				// Point filtering shows the texels without smoothing.
				materials[0].mainTexture.filterMode = FilterMode.Point;
			}	else 
				materials[0].mainTexture = textures[0];

			w3 = new WWW("file:///" + Application.dataPath + "/textures/ceil.png");
			yield return w3;
			if(System.IO.File.Exists(Application.dataPath+"/textures/ceil.png")){
				materials[1].mainTexture = w3.texture;
				materials[1].mainTexture.filterMode = FilterMode.Point;
			}	else 
				materials[1].mainTexture = textures[1];

			w3 = new WWW("file:///" + Application.dataPath + "/textures/floor.png");
			yield return w3;
			if(System.IO.File.Exists(Application.dataPath+"/textures/floor.png")){
				materials[2].mainTexture = w3.texture;
				materials[2].mainTexture.filterMode = FilterMode.Point;
			}	else 
				materials[2].mainTexture = textures[2];

			w3 = new WWW("file:///" + Application.dataPath + "/textures/floor-wood.png");
			yield return w3;
			if(System.IO.File.Exists(Application.dataPath+"/textures/floor-wood.png")){
				materials[3].mainTexture = w3.texture;
				materials[3].mainTexture.filterMode = FilterMode.Point;
			}	else 
				materials[3].mainTexture = textures[3];
		}
	}
	void Main () {
	}
}
