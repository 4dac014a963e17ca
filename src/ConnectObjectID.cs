/// <summary>
/// Constant integer IDs. Because they are const, their values are compiled into every place that
/// reads them, so changing one means rebuilding those callers.
/// </summary>
public static class ConnectObjectID
{
    public const int PLAYER = 1;
    public const int BOWLING_1 = 2;
}
