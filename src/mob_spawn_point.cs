/*
 * Spawns mobs near this point from the map generator's mob list, choosing the prefabs by depth.
 * Nothing spawns before 10 seconds of play, and the player must be between 10 and 30 units away.
 * Spawning backs off for 5 seconds when another mob is within 3 units or more than 15 mobs exist.
 */
using UnityEngine;

[System.Serializable]
public class mob_spawn_point : MonoBehaviour
{
    public float spawnTime;
    public GameObject[] mobs;
    public bool menu = false;

    GameObject ply;
    
    public void Start()
    {
        ply = GameObject.Find("Player");

        if(Application.loadedLevelName == "menu")
            Destroy(gameObject);

        mobs = (GameObject.Find("_mapGenerator").GetComponent(typeof(map_generator)) as map_generator).mobs;

    }

    public void Update()
    {
        if(!(Time.time <= spawnTime) && !(Time.time <= 10) && ply)
        {
            var spawn = true;
            var mobsOnMe = GameObject.FindGameObjectsWithTag("Mob");

            for(var i = 0; i < mobsOnMe.Length; i++)
                if(Vector3.Distance(transform.position, mobsOnMe[i].transform.position) < 3 || mobsOnMe.Length > 15)
                {
                    spawn = false;
                    spawnTime = Time.time + 5;
                    break;
                }

            // Range(0, 10) > 5 passes for 6 to 9, which is four chances in ten on each frame that
            // reaches it.
            if(spawn && Random.Range(0, 10) > 5)
                if(!(Vector3.Distance(ply.transform.position, transform.position) >= 30))
                    if(!(Vector3.Distance(ply.transform.position, transform.position) <= 10))
                    {
                        // Depth is half the height, truncated and made positive: y = -23 gives
                        // -11, so depth is 11. Depths 9 and 10 spawn nothing. Above 13, both later
                        // branches fire and create two mobs.
                        var depth = Mathf.Abs((int)(transform.position.y / 2));

                        if(depth < 9)
                            Instantiate(mobs[TeraFunc.rndChoose(new[] {0, 1, 2, 3})], transform.position, Quaternion.identity);

                        if(depth > 10)
                            Instantiate(mobs[TeraFunc.rndChoose(new[] {0,  2, 3, 4})],transform.position, Quaternion.identity);

                        if(depth > 13)
                            Instantiate(mobs[TeraFunc.rndChoose(new[] {0,  2, 3, 4, 5})], transform.position, Quaternion.identity);

                        spawnTime = Time.time + 15;
                    }
        }
    }
}
