using UnityEngine;

public class mob : MonoBehaviour {
	public float health;
	public float maxHealth;
	public float attack;
	public int depth;
	public AudioClip[] clips;
	public GameObject loot;
	public Color bloodColor;

	public virtual void  Start (){
		// Health may be set after Instantiate, so the maximum is taken here.
		maxHealth = health;
		depth = (int)(GameObject.Find("_mapGenerator").GetComponent(typeof(map_generator)) as map_generator).offset2.z;
	}
}
