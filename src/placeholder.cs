/// <summary>
/// Replaces itself at startup with a random prefab from the subLib list named by substitutionType,
/// using its own position, rotation and parent, then destroys its own object.
/// </summary>
[System.Serializable]
public class placeholder : UnityEngine.MonoBehaviour
{
    public string substitutionType = string.Empty;
    private UnityEngine.GameObject[] substitution;
    public virtual void Start()
    {
        subLib subLib = (subLib)UnityEngine.GameObject.Find("subLib").GetComponent(typeof(subLib));
        // For an unknown type GetSubstitutions returns false, which the as cast turns into null,
        // so nothing spawns.
        this.substitution = subLib.GetSubstitutions(this.substitutionType) as UnityEngine.GameObject[];
        if (this.substitution != null)
        {
            var substitutionInstance = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.substitution[UnityEngine.Random.Range(0,this.substitution.Length)], this.transform.position, this.transform.rotation);
            substitutionInstance.transform.parent = this.transform.parent;
        }
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
