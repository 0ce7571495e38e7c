/// <summary>
/// Flags, so that one invulnerability can cover several kinds of damage.
/// </summary>
[System.Flags]
public enum DamageType
{
    None = 0,
    Physical = 1,
    Crash = 2,
    All = Physical | Crash
}
