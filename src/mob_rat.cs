/*
 * Drives a mob that faces the player and moves toward it each physics step. It stands still when
 * the player is over 7 units away or while its sprite shows the row at offset 0.5. That row is set
 * every 3 to 4 seconds and reset to 0 once the animation ends, so the rat alternates between
 * pausing and walking.
 */
using UnityEngine;

[System.Serializable]
public class mob_rat : MonoBehaviour
{
    public float speed = 1.5f;
    public GameObject plane;
    
    float idleTime;
    float atkTime;

    public void Start()
    {
        transform.localScale = transform.localScale * Random.Range(0.8f, 1);
    }

    public void FixedUpdate()
    {
        var mob = gameObject.GetComponent<mob>();
        var ply = GameObject.Find("Player");
        transform.LookAt(ply.transform.position);

        rigidbody.constraints = RigidbodyConstraints.None;
        rigidbody.velocity = transform.forward * speed;

        if(!plane.animation.isPlaying)
        {
            var offset = plane.renderer.material.mainTextureOffset;
            offset.y = 0;
            plane.renderer.material.mainTextureOffset = offset;
            plane.animation["mob_4f-anim"].speed = 0.3f;
            plane.animation.Play("mob_4f-anim");
        }

        // This reads the offset before the timer below sets it, so a new pause takes effect on the
        // next step.
        if(plane.renderer.material.mainTextureOffset.y == 0.5f || !(Vector3.Distance(ply.transform.position, transform.position) <= 7))
            rigidbody.velocity = Vector3.zero;

        if(!(idleTime >= Time.time))
        {
            var offset = plane.renderer.material.mainTextureOffset;
            offset.y = 0.5f;
            plane.renderer.material.mainTextureOffset = offset;
            plane.animation["mob_4f-anim"].speed = 0.3f;
            plane.animation.Play("mob_4f-anim");
            idleTime = Time.time + Random.Range(3f, 4f);
        }

        if(mob.health <= 0)
        {
            // Integer Range(0, 100) yields 0 to 99, so only values 61 to 99 drop loot, which is 39
            // chances in 100.
            if(Random.Range(0, 100) > 60)
            {
                var item = Instantiate(mob.loot, transform.position + new Vector3(0, 1, 0), Quaternion.identity) as GameObject;
                item.GetComponent<item_drop>().id = TeraFunc.rndChoose(new[] {6, 1});
            }

            ply.SendMessage("AddExp", Mathf.Pow(1.08f, mob.depth + 1));
            Destroy(gameObject);
            enabled = false;
        }
    }
}
