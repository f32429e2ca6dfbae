/*
 * Attacks, chases or holds each physics step, like the melee mobs. Within 2.5 units it strikes
 * every 1.5 seconds using the sheet row at offset 1. At a similar height it chases only while a
 * forward ray reaches the player; when the ray misses, its constraints and velocity are left as
 * they were. After the attack cooldown, a stopped animation is replaced by the row at offset 0.5.
 * Death may drop loot, then grants experience and removes the object.
 */
using UnityEngine;

[System.Serializable]
public class mob_skeleton_mage : MonoBehaviour
{
    public float speed = 1.5f;
    public GameObject plane;
    public Texture[] sides;
    public Renderer rndr;

    float idleTime;
    float atkTime;

    public void FixedUpdate()
    {
        var mob = gameObject.GetComponent<mob>();
        var ply = GameObject.Find("Player");

        transform.LookAt(ply.transform.position);

        if(Vector3.Distance(ply.transform.position, transform.position) <= 2.5f)
        {
            rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

            if(!(atkTime >= Time.time) && ply.GetComponent<Player>().health > 0)
            {
                ply.GetComponent<Player>().hitConst = 1;
                ply.SendMessage("AddDmg", mob.attack);
                ply.GetComponent<Player>().hitConst = 1;

                var sound = mob.clips[0];
                TeraFunc.PlaySound(sound, 1);

                var offset = plane.renderer.material.mainTextureOffset;
                offset.y = 1;
                plane.renderer.material.mainTextureOffset = offset;
                plane.animation["mob_4f-anim"].speed = 0.5f;
                plane.animation.Play("mob_4f-anim");

                // This one value gates both a new strike and the fallback row below, so the attack
                // row is not replaced until 1.5 seconds pass.
                atkTime = Time.time + 1.5f;
            }
        }
        else if(Mathf.Abs(ply.transform.position.y - transform.position.y) < 2)
        {
            RaycastHit hit;

            if(Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity) && hit.collider.gameObject.tag == "Player")
            {
                rigidbody.constraints = RigidbodyConstraints.None;
                // Velocity is only set here, so after the ray misses the mob keeps its last
                // velocity and constraints.
                rigidbody.velocity = transform.forward * speed;
            }
        }

        if(!plane.animation.isPlaying)
        {
            if(!(atkTime >= Time.time))
            {
                var offset = plane.renderer.material.mainTextureOffset;
                offset.y = 0.5f;
                plane.renderer.material.mainTextureOffset = offset;
                plane.animation["mob_4f-anim"].speed = 0.5f;
                plane.animation.Play("mob_4f-anim");
            }
        }

        if(mob.health <= 0)
        {
            if(Random.Range(0, 100) > 60)
            {
                var item = Instantiate(mob.loot, transform.position + new Vector3(0, 1, 0), Quaternion.identity) as GameObject;
                item.GetComponent<item_drop>().id = TeraFunc.rndChoose(new[] {1, 6004});
            }

            ply.SendMessage("AddExp", Mathf.Pow(1.08f, mob.depth + 1));
            Destroy(gameObject);
            // Disabling stops further FixedUpdate calls before the deferred Destroy removes the
            // object at the end of the frame.
            enabled = false;
        }
    }
}
