/*
 * Drives a rigidbody from axis input each physics step, damping diagonal input and replacing
 * horizontal velocity while the vertical velocity is kept.
 */
using UnityEngine;

public class FPSController : MonoBehaviour {

	public int forwardSpeed = 10;
	public int backwardSpeed = 5;
	public int strafeSpeed = 8;
	
	public virtual void  Update (){


	}
	
	public virtual void  FixedUpdate (){
		var x = Input.GetAxis("Horizontal");
		var y = Input.GetAxis("Vertical");
		
		// When combined input exceeds 1.1, both axes shrink by 0.25 * sqrt(excess): x = y = 1
		// gives excess 1, so each becomes 0.75.
		var magic = Mathf.Abs(x)+Mathf.Abs(y)-1.0f;
		if(magic>0.1f){		
			magic *= 10000;		
			magic = Mathf.Sqrt(magic);		
			magic /= 100;		
			var magicDecrease = magic * 0.25f;		
			x -= x * magicDecrease;		
			y -= y * magicDecrease;	
		}
		
		
		if(y > 0) y *= forwardSpeed;
		if(y < 0) y *= backwardSpeed;
		x *= strafeSpeed;
		
		// The local speeds become a world direction, and only its x and z replace the velocity.
		var forward = transform.TransformDirection(new Vector3(x, 0, y));
		rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y,forward.z);
		rigidbody.velocity = new Vector3(forward.x,rigidbody.velocity.y,rigidbody.velocity.z);
	}
	
	public virtual void  Awake (){
		rigidbody.freezeRotation = true;
	}
}
