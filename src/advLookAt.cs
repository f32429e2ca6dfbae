/*
 * Turns the object each frame to face the Player, or the main camera when no Player was found at
 * Start, while keeping it upright.
 */
using UnityEngine;

public class advLookAt : MonoBehaviour {
	private GameObject ply;
    public void Start() {
		ply = GameObject.Find("Player");
    }

    public void Update() {
        if (ply) {
			transform.LookAt(ply.transform.position);
        } else {
            transform.LookAt(Camera.main.transform.position);
        }
        // Zeroing the quaternion's x and z leaves only a turn about the vertical axis, so the
        // object never tilts.
        Quaternion rot = transform.rotation;
        rot.x = 0;
        transform.rotation = rot;
        rot = transform.rotation;
        rot.z = 0;
        transform.rotation = rot;
    }
	void Main () {
	}
}
