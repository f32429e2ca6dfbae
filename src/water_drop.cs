/*
 * Replays the animation after a random pause of 3 to 6 whole seconds.
 */
using UnityEngine;

public class water_drop : MonoBehaviour {

	private float delay;
	public virtual void  Update (){
		if( animation.isPlaying &&  !(Time.time <= delay))
			delay = Time.time + Random.Range(3,7);
		if( !animation.isPlaying &&  !(Time.time <= delay)){
			animation.Play();
		}
	}
}
