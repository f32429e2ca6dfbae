/// <summary>
/// Spawns one copy of wep and gives its cItem item a name, attack and texture from one of two fixed
/// presets, picked at random. Then it destroys the spawner.
/// </summary>
[System.Serializable]
public class randomWeapon : UnityEngine.MonoBehaviour
{
   public UnityEngine.GameObject wep;
    public UnityEngine.Texture[] texture;
    public virtual void Start()
    {
        var weapon = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(wep, transform.position, UnityEngine.Quaternion.identity);

        //select weapon type
        int weaponInt = UnityEngine.Random.Range(0, 2);

        // With int arguments, Random.Range excludes the max, so weaponInt is 0 or 1 and one branch
        // always runs. The texture array needs at least two entries.
        if (weaponInt == 0)
        {
            weapon.GetComponent<cItem>().item.name = "Broken Dagger";
            weapon.GetComponent<cItem>().item.atk = 2;
            weapon.GetComponent<cItem>().item.texture = texture[0];
        }
        else if (weaponInt == 1)
        {
            weapon.GetComponent<cItem>().item.name = "Broken Sword";
            weapon.GetComponent<cItem>().item.atk = 3;
            weapon.GetComponent<cItem>().item.texture = texture[1];
        }

        UnityEngine.Object.Destroy(this.gameObject);
    }
}
