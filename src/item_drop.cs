using UnityEngine;

public class item_drop : MonoBehaviour {
	public int id;

	void OnMouseOver () {
		var player = GameObject.Find("Player");
		if(Input.GetButtonDown("Use") && player && Vector3.Distance(player.transform.position,transform.position)<3){
			// The drop stays on the floor when the inventory is full.
			if((player.GetComponent("Player") as Player).PutItem(id))
				Destroy(gameObject);
		}
	}
}
