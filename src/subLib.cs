[System.Serializable]
public class subLib : UnityEngine.MonoBehaviour
{
    /*
    This script holds all of the lists of potential substitution. When someone asks for a substitution
    by listing a certain type of substitution, the substitution keeper returns the list
    associated with that specific type.
    */
    public UnityEngine.GameObject[] dungeon_room;
    public UnityEngine.GameObject[] cave_room;
    public UnityEngine.GameObject[] cave_grass;
    public virtual object GetSubstitutions(string s)
    {
        switch (s)
        {
            case "dungeon_room":
                return dungeon_room;
            case "cave_room":
                return cave_room;
            case "cave_grass":
                return cave_grass;
            // Unknown keys return a boolean, which callers casting to GameObject[] see as null.
            default:
                return false;
        }
    }
}
