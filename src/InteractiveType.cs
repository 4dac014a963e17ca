/// <summary>
/// Interactive kinds with explicit integer codes. Some names also appear in TriggerID, where
/// DDInteractiveDoor has a different value.
/// </summary>
public enum InteractiveType
{
    ABIOnTube = 4,
    DDOnTube = 5,
    DDInteractiveDoor = 6,
    ABIOnStove = 7
}
