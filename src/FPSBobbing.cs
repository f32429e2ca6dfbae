/*
 * Moves the object's local height along a sine wave around midpoint while movement input is held,
 * and returns it to midpoint when input stops.
 */
using UnityEngine;

public class FPSBobbing : MonoBehaviour {

	private float timer = 0.0f;
	public  float bobbingSpeed = 0.18f;
	public  float bobbingAmount = 0.2f;
	public  float midpoint = 2.0f;
	
	public virtual void  Update (){
		if(Time.timeScale != 0 ){
			var waveslice = 0.0f;
			var horizontal = Input.GetAxis("Horizontal");
			var vertical = Input.GetAxis("Vertical");
			if(Mathf.Abs(horizontal) == 0 && Mathf.Abs(vertical) == 0){
				timer = 0.0f;
			}else{
				// The sine uses the timer before it advances, so the first moving frame gives
				// sin(0) = 0 and no offset.
				waveslice = Mathf.Sin(timer);
				timer = timer + bobbingSpeed;
				if (timer > Mathf.PI * 2) {
					timer = timer - (Mathf.PI * 2);
				}
			}
			// Offset is sine times bobbingAmount times the summed axis input clamped to 1, e.g.
			// sine 1, amount 0.2 and horizontal 0.5 give midpoint + 0.1.
			if(waveslice != 0){			var translateChange = waveslice * bobbingAmount;			var totalAxes = Mathf.Abs(horizontal) + Mathf.Abs(vertical);			totalAxes = Mathf.Clamp (totalAxes, 0.0f, 1.0f);			translateChange = totalAxes * translateChange;			transform.localPosition = new Vector3(transform.localPosition.x,midpoint + translateChange,transform.localPosition.z);		}else{			transform.localPosition = new Vector3(transform.localPosition.x,midpoint,transform.localPosition.z);		}
		}
		
	}
}
