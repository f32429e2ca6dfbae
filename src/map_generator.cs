using UnityEngine;

public class map_generator : MonoBehaviour {
	// z is the depth of the level: items, mobs and fireballs scale with it.
	public Vector3 offset2;
	public GameObject[] mobs;
}
