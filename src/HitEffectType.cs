/// <summary>
/// Holds one hit-effect code, ABI_DISAPPERA, with its fixed numeric value.
/// </summary>
public enum HitEffectType
{
    ABI_DISAPPERA = 40017
}
