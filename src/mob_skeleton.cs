/*
 * Runs a melee mob each physics step in one of two cases. Within 2.5 units of the player it stays
 * in place and strikes every 1.5 seconds. Otherwise, when its height is within 2 units of the
 * player's, it chases if a forward ray hits the player first, and else freezes and plays an idle
 * row. When no animation is playing and both timers have expired, a fallback row at offset 0.5
 * plays. Death may drop loot, then grants experience and removes the mob.
 */
using UnityEngine;

[System.Serializable]
public class mob_skeleton : MonoBehaviour
{
    public float speed = 1.5f;
    public GameObject plane;

    float idleTime;
    float atkTime;

    public void FixedUpdate()
    {
        var mob = gameObject.GetComponent<mob>();
        var ply = GameObject.Find("Player");

        transform.LookAt(ply.transform.position);

        if(Vector3.Distance(ply.transform.position, transform.position) <= 2.5f)
        {
            // Only X and Z are locked, so gravity can still move the mob vertically while it
            // attacks.
            rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

            if(!(atkTime >= Time.time) && ply.GetComponent<Player>().health > 0)
            {
                // hitConst is set to 1 both before and after the AddDmg message, so it is 1 while
                // the handler runs and stays 1 afterward.
                ply.GetComponent<Player>().hitConst = 1;
                ply.SendMessage("AddDmg", mob.attack);
                ply.GetComponent<Player>().hitConst = 1;

                var sound = mob.clips[0];
                TeraFunc.PlaySound(sound, 1);

                var offset = plane.renderer.material.mainTextureOffset;
                offset.y = 0.25f;
                plane.renderer.material.mainTextureOffset = offset;
                plane.animation["mob_4f-anim"].speed = 1.5f;
                plane.animation.Play("mob_4f-anim");

                atkTime = Time.time + 1.5f;
            }
        }
        else if(Mathf.Abs(ply.transform.position.y - transform.position.y) < 2)
        {
            RaycastHit hit;

            // LookAt above aimed forward at the player, so the ray reaching a Player-tagged
            // collider first means nothing lies between them.
            if(Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity) && hit.collider.gameObject.tag == "Player")
            {
                rigidbody.constraints = RigidbodyConstraints.None;
                rigidbody.velocity = transform.forward * speed;
            }
            else
            {
                rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                rigidbody.velocity = Vector3.zero;

                if(!plane.animation.isPlaying)
                {
                    if(!(idleTime >= Time.time))
                    {
                        var offset = plane.renderer.material.mainTextureOffset;
                        offset.y = 0.75f;
                        plane.renderer.material.mainTextureOffset = offset;
                        plane.animation["mob_4f-anim"].speed = 0.25f;
                        plane.animation.Play("mob_4f-anim");
                        // Random.Range(1f, 2f) + 2 gives a 3 to 4 second wait before the idle row
                        // may replay, e.g. 1.4 + 2 = 3.4.
                        idleTime = Time.time + Random.Range(1f, 2f) + 2;
                    }
                }
            }
        }

        if(!plane.animation.isPlaying)
        {
            if(!(atkTime >= Time.time))
            {
                if(!(idleTime >= Time.time))
                {
                    var offset = plane.renderer.material.mainTextureOffset;
                    offset.y = 0.5f;
                    plane.renderer.material.mainTextureOffset = offset;
                    plane.animation["mob_4f-anim"].speed = 0.5f;
                    plane.animation.Play("mob_4f-anim");
                }
            }
        }

        if(mob.health <= 0)
        {
            if(Random.Range(0, 100) > 60)
            {
                var item = Instantiate(mob.loot, transform.position + new Vector3(0, 1, 0), Quaternion.identity) as GameObject;
                item.GetComponent<item_drop>().id = TeraFunc.rndChoose(new[] {1, 6004, 1, 6004, 4000, 4001, 4002});
            }

            // Experience grows by 8 percent per depth level: depth 4 gives 1.08^5, about 1.47.
            ply.SendMessage("AddExp", Mathf.Pow(1.08f, mob.depth + 1));
            Destroy(gameObject);
            enabled = false;
        }
    }
}
