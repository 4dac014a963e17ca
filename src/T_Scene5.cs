/// <summary>
/// Holds one compile-time constant, globalID_Bird2, equal to 10415.
/// </summary>
public static class T_Scene5
{
    public const int globalID_Bird2 = 10415;
}
