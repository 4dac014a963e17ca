/// <summary>
/// Trigger kinds with explicit codes; here DDInteractiveDoor is 5, not InteractiveType's 6.
/// </summary>
public enum TriggerID
{
    DogBone = 4,
    DDInteractiveDoor = 5,
    ABIOnStove = 7
}
