/// <summary>
/// Tracks two circuits as toggles. SwitchCuit reads electricBoxCircuit from character 1 cast to
/// ABI_Character08, flips the flag for 8313 or 8315 (other values flip none) and plays the one-shot
/// switch. SwitchCuitComplete then loops linked only when both flags are set, and stay otherwise.
/// </summary>
public sealed class ElectricBoxAnimationStateListener : AnimationStateListener
{
    private bool m_Circuit8313;
    private bool m_Circuit8315;

    // switches the circuit at the socket ABI works at
    public void SwitchCuit()
    {
        ABI_Character08 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
        if (abi.electricBoxCircuit == 8313)
        {
            m_Circuit8313 = !m_Circuit8313;
        }
        else if (abi.electricBoxCircuit == 8315)
        {
            m_Circuit8315 = !m_Circuit8315;
        }
        ChangeToState("switch", 0, false);
    }

    public void SwitchCuitComplete()
    {
        ChangeToState(CheckLinked() ? "linked" : "stay", 0, true);
    }

    public bool CheckLinked()
    {
        return m_Circuit8313 && m_Circuit8315;
    }
}
