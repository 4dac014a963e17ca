/// <summary>
/// Explicit ID values with gaps; keep each number when adding or reordering members.
/// </summary>
public static class Enums
{
    public enum ID
    {
        BFDIA = 1,
        GAS = 2,
        Flappy_R = 9,
        RLiquid = 16,
    }
}
