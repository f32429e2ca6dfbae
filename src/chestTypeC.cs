/// <summary>
/// Enumerates chest kinds: None plus three boss-named values, serializable for the inspector.
/// </summary>
[System.Serializable]
public enum chestTypeC
{
    None,
    BossSlime,
    BossLich,
    BossMinotavr
}
