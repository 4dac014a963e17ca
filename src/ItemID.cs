/// <summary>
/// Item identifiers; AWESOMENESS is the only one, fixed at 68.
/// </summary>
public enum ItemID
{
    AWESOMENESS = 68
}
