// the receptionist (8321) of chapter 08; the story only plays her animations
public sealed class ReceptionistListener : AnimationStateListener
{
}
