/// <summary>
/// Adds nothing to AnimationStateListener; it only gives the receptionist its own component type.
/// </summary>
public sealed class ReceptionistListener : AnimationStateListener
{
}
