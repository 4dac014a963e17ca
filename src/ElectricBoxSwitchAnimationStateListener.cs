/// <summary>
/// Each Switch call flips m_On, which starts false, and plays on or off once, so the first call
/// plays on.
/// </summary>
public sealed class ElectricBoxSwitchAnimationStateListener : AnimationStateListener
{
    private bool m_On;

    public void Switch()
    {
        m_On = !m_On;
        ChangeToState(m_On ? "on" : "off", 0, false);
    }
}
