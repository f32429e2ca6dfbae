/*
 * Runs a worm that bites the player every second within 2.5 units and chases at a similar height
 * while a forward ray reaches the player. It loops its single animation throughout. On death, a
 * worm with a scale above 0.6 splits into 0 to 2 half-size worms, each with 3 health and a delayed
 * first attack. Those children cannot split again and never drop loot. The experience it grants is
 * scaled by its size.
 */
using UnityEngine;

[System.Serializable]
public class mob_worm : MonoBehaviour
{
    public float speed = 1.5f;
    public GameObject plane;
    public GameObject worm;
    
    float idleTime;    
    
    [HideInInspector]
    public float atkTime;

    int worms;

    public void Start()
    {
        plane.animation["mob_4f-anim"].speed = 0.2f;
        // Integer Range excludes the upper bound, so worms is 0, 1 or 2.
        worms = Random.Range(0, 3);
    }

    public void FixedUpdate()
    {
        var mob = gameObject.GetComponent<mob>();
        var ply = GameObject.Find("Player");
        transform.LookAt(ply.transform.position);

        if(Vector3.Distance(ply.transform.position, transform.position) <= 2.5f)
        {
            rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

            if(!(atkTime >= Time.time))
                if(ply.GetComponent<Player>().health > 0)
                {
                    ply.GetComponent<Player>().hitConst = 1;
                    ply.SendMessage("AddDmg", mob.attack);
                    ply.GetComponent<Player>().hitConst = 1;

                    var sound = mob.clips[0];
                    TeraFunc.PlaySound(sound, 1);
                    
                    atkTime = Time.time + 1;
                }
        }
        else if(Mathf.Abs(ply.transform.position.y - transform.position.y) < 2)
        {
            RaycastHit hit;

            if(Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity) && hit.collider.gameObject.tag == "Player")
            {
                rigidbody.constraints = RigidbodyConstraints.None;
                rigidbody.velocity = transform.forward * speed;
            }
        }

        if(!plane.animation.isPlaying)
            plane.animation.Play("mob_4f-anim");

        if(mob.health <= 0)
        {
            // Loot needs both the 39-in-100 roll and a scale above 0.5, so children at exactly 0.5
            // give none.
            if(Random.Range(0, 100) > 60)                
                if(!(transform.localScale.x <= 0.5f))
                {
                    var item = Instantiate(mob.loot, transform.position + new Vector3(0, 1, 0), Quaternion.identity) as GameObject;
                    item.GetComponent<item_drop>().id = TeraFunc.rndChoose(new[] {1, 6004, 6003, 1, 6004, 6003, 4000, 4001, 4002});
                }

            // A half-size child at depth 4 yields 1.08^5 × 0.5, about 0.73.
            ply.SendMessage("AddExp", Mathf.Pow(1.08f, mob.depth + 1) * transform.localScale.x);

            if(!(transform.localScale.x <= 0.6f))
                for(var i = 0; i < worms; i++)
                {
                    var obj = Instantiate(worm, transform.position + new Vector3(Random.Range(-0.5f, 0.5f), 0, Random.Range(-0.5f, 0.5f)), Quaternion.identity) as GameObject;
                    (obj.GetComponent(typeof(mob)) as mob).health = 3;
                    obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    (obj.GetComponent(typeof(mob_worm)) as mob_worm).atkTime = Time.time + 1 + (Random.Range(0.5f, 1.5f));
                }

            Destroy(gameObject);
            enabled = false;
        }
    }
}
