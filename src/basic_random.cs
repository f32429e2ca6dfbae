/*
 * On start, picks a random entry of gos and either spawns a copy of it here or activates it in
 * place, then may destroy itself.
 */
using UnityEngine;

public class basic_random : MonoBehaviour {
    public GameObject[] gos;
    public bool spawnMode=false;
    public bool deletionMode=false;
    public bool rare=false;
	public string multipleRare = "1";
    public void Start() {
        int c = Random.Range(0,gos.Length);
        if (rare)
        {
            // A 25 in 100 chance replaces the pick with an index from multipleRare; for "1,3" that
            // is index 1 or 3.
            if (Random.Range(0, 100) < 25)
                c = int.Parse(multipleRare.Split(',')[Random.Range(0,multipleRare.Split(',').Length)]);
        }
        if (spawnMode) {
			if(gos[c]){
            	GameObject.Instantiate(gos[c], transform.position, transform.rotation);
			}
        }else{
			if(gos.Length>c){
            if(gos[c]) gos[c].SetActive(true);
			}
        }
        if (deletionMode) {
            // Half the time the object removes itself, after the pick has already been spawned or
            // activated.
            c = Random.Range(0, 2);
            if (c == 0) {
				Destroy(gameObject);
            }
        }
    }
	void Main () {
	}
}
