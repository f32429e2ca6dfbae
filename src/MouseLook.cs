/*
 * Turns its object from mouse motion each frame. MouseX adds yaw to the current local rotation.
 * MouseY keeps a running pitch clamped between minimumY and maximumY and sets the rotation from
 * it, flipped when the invertY pref read at Start is above 0.
 */
using UnityEngine;

/// <summary>
/// MouseX turns the body, MouseY pitches the camera.
/// </summary>
public class MouseLook : MonoBehaviour {
	public enum RotationAxes { MouseX, MouseY }
	public RotationAxes axes = RotationAxes.MouseX;
	public float sensitivityX = 15;
	public float sensitivityY = 15;
	public float minimumY = -60;
	public float maximumY = 60;
	float rotationY;
	bool invertY;

	public virtual void  Start (){
		invertY = PlayerPrefs.GetInt("invertY") > 0;
	}

	public virtual void  Update (){
		if(axes == RotationAxes.MouseX){
			transform.localRotation = transform.localRotation * Quaternion.Euler(0, Input.GetAxis("Mouse X")*sensitivityX, 0);
		}else{
			var y = Input.GetAxis("Mouse Y")*sensitivityY;
			if(invertY) y = -y;
			rotationY = Mathf.Clamp(rotationY + y, minimumY, maximumY);
			transform.localRotation = Quaternion.Euler(-rotationY, 0, 0);
		}
	}
}
