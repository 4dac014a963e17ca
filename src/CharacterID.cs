/// <summary>
/// Character ID values. BridgeTile and ElectricBoxAnimationStateListener pass the raw 2 and 1 to
/// GetCharacterByID.
/// </summary>
public enum CharacterID
{
    ABI = 1,
    DD = 2,
    Jamie1_0 = 20
}
