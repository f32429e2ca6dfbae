using UnityEngine;

public class gather_item : MonoBehaviour {
	public Texture crosshair;
	public Texture texture;
	public int itemId;
	private float timeToDestroy = 0.0F;
	private bool selected = false;
	private bool destroy = false;
	void Update () {
		if(Input.GetButtonDown("Use")){
			// timeToDestroy also acts as a cooldown: after a gather, reuse and the crosshair stay
			// blocked for 180 seconds, then the object is destroyed.
			if(selected && timeToDestroy<Time.time){
				bool item = GameObject.Find("Player").GetComponent<Player>().PutItem(itemId);
				// The texture swaps and destruction is scheduled only when PutItem accepts the item.
				if(item){
					gameObject.renderer.material.mainTexture = texture;
					timeToDestroy = Time.time+180;
					destroy = true;
				}
			}
		}
		if(destroy && Time.time>timeToDestroy){
			Destroy(gameObject);
		}
	}

	void OnGUI () {
		if (selected && timeToDestroy<Time.time && Time.timeScale>0){
			GUI.DrawTexture (new Rect (Screen.width/2+8, Screen.height/2, 32, 32), crosshair);
		}
	}
	void OnMouseOver () {
		if(!selected && GameObject.Find("Player")){
			// Selection needs the player within 3 units and an unused object. It then stays until
			// the mouse leaves.
			if(Vector3.Distance(GameObject.Find("Player").transform.position,transform.position)<3 && !destroy)
			selected = true;
		}
	}
	void OnMouseExit () {
		selected = false;
	}
	void Main () {
	}
}
