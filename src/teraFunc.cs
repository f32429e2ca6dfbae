/*
 * Static helpers: PlaySound plays a clip on a temporary object, and rndChoose returns a random
 * array element.
 */
using UnityEngine;

public class TeraFunc : MonoBehaviour {
	public static void PlaySound(AudioClip clip, float vol){
		GameObject go = new GameObject("soundSource");
		go.AddComponent(typeof(AudioSource));
		go.audio.clip = clip;
		go.audio.volume = vol;
		go.audio.Play();
		// The object is removed after 3 seconds, which cuts off longer clips.
		Destroy(go,3);
	}
	public static int rndChoose(int[] arg){
		return arg[Random.Range(0,arg.Length)];
	}
	void Main () {
	}
}
