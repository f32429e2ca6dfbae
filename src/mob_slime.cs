/*
 * Gives a slime a random size and skin in Start, then each physics step makes it attack, chase or
 * idle. Within 2 units it strikes the player every 2 seconds. At a height within 2 units it chases
 * while a forward ray reaches the player, and it switches between two negative-offset sheet rows.
 * Start uses one skin index for both skins and colors, so each array needs at least four elements.
 * Death may drop loot, then grants experience and removes the slime.
 */
using UnityEngine;

[System.Serializable]
public class mob_slime : MonoBehaviour
{
    public float speed = 1.5f;
    public GameObject plane;
    public Texture[] skins;
    public Color[] colors;

    float idleTime;
    float atkTime;

    public void Start()
    {
        transform.localScale = transform.localScale * Random.Range(0.5f, 1);
        // Index 0 appears three times among the six values given to rndChoose. The same index
        // selects both the texture and the blood color, so the two stay paired.
        var skin = TeraFunc.rndChoose(new[] {0, 0, 0, 1, 2, 3});

        plane.renderer.material.mainTexture = skins[skin];
        gameObject.GetComponent<mob>().bloodColor = colors[skin];
    }

    public void FixedUpdate()
    {
        var mob = gameObject.GetComponent<mob>();
        var ply = GameObject.Find("Player");
        transform.LookAt(ply.transform.position);

        if(Vector3.Distance(ply.transform.position, transform.position) <= 2)
        {
            rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            
            // Without braces, the else below binds to the health check, not this one. It runs only
            // when the cooldown has passed and the player's health is 0 or less. During the
            // cooldown nothing changes.
            if(!(atkTime >= Time.time))
                if(ply.GetComponent<Player>().health > 0)
                {
                    var offset = plane.renderer.material.mainTextureOffset;
                    offset.y = -0.75f;
                    plane.renderer.material.mainTextureOffset = offset;

                    plane.animation["mob_4f-anim"].speed = 1;
                    plane.animation.Play("mob_4f-anim");

                    ply.SendMessage("AddDmg", mob.attack);
                    ply.GetComponent<Player>().hitConst = 1;

                    var sound = mob.clips[0];
                    TeraFunc.PlaySound(sound, 1);

                    atkTime = Time.time + 2;
                }
                else
                {
                    var offset = plane.renderer.material.mainTextureOffset;
                    offset.y = -0.25f;
                    plane.renderer.material.mainTextureOffset = offset;

                    // Stopping the animation holds the -0.25 row on a still frame while the
                    // player's health stays at 0 or below.
                    plane.animation.Stop();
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

            if(!plane.animation.isPlaying)
            {
                var offset = plane.renderer.material.mainTextureOffset;
                offset.y = -0.5f;
                plane.renderer.material.mainTextureOffset = offset;
                plane.animation["mob_4f-anim"].speed = 0.4f;
                plane.animation.Play("mob_4f-anim");
            }

            // The idle row replays only when the timer has run out and the body is exactly at
            // rest. It then waits a random 3 to 8 seconds.
            if(!(idleTime >= Time.time) && rigidbody.velocity == Vector3.zero)
            {
                var offset = plane.renderer.material.mainTextureOffset;
                offset.y = -0.25f;
                plane.renderer.material.mainTextureOffset = offset;
                plane.animation["mob_4f-anim"].speed = 1;
                plane.animation.Play("mob_4f-anim");
                idleTime = Time.time + Random.Range(3f, 8f);
            }
        }

        if(mob.health <= 0)
        {
            if(Random.Range(0, 100) > 60)
            {
                var item = Instantiate(mob.loot, transform.position + new Vector3(0, 1, 0), Quaternion.identity) as GameObject;
                item.GetComponent<item_drop>().id = TeraFunc.rndChoose(new[] {6001, 1, 1, 6001, 6001, 4000, 4001, 4002});
            }

            ply.SendMessage("AddExp", Mathf.Pow(1.08f, mob.depth + 1));
            Destroy(gameObject);
            enabled = false;
        }
    }
}
