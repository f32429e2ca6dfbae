/// <summary>
/// Flies a fireball straight ahead and removes it after 8 units of travel. On hitting a Mob it
/// subtracts damage that grows with the map depth read at Start.
/// </summary>
[System.Serializable]
public class prop_fireball : UnityEngine.MonoBehaviour
{
    private UnityEngine.Vector3 start;
    private int depth;
    public virtual void Start()
    {
        start = transform.position;
        map_generator map_generator = (map_generator)UnityEngine.GameObject.Find("_mapGenerator").GetComponent(typeof(map_generator));
        depth = (int)map_generator.offset2.z;
    }

    public virtual void Update()
    {
        transform.Translate(UnityEngine.Vector3.forward * 10 * UnityEngine.Time.deltaTime, UnityEngine.Space.Self);
        // At 10 units per second, the 8-unit limit ends the flight after about 0.8 seconds.
        if(UnityEngine.Vector3.Distance(this.start, this.transform.position) > 8)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        // Damage is 10 × 1.1^depth, so depth 3 gives 13.31. Colliders not tagged Mob are ignored,
        // and the fireball keeps flying.
        if(other.gameObject.tag == "Mob")
        {
            ((mob)other.gameObject.GetComponent("mob")).health = ((mob)other.gameObject.GetComponent("mob")).health - (10 * UnityEngine.Mathf.Pow(1.1f, depth));
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
