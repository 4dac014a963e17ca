using UnityEngine;

public class MagnetBot : MonoBehaviour
{
	private SkeletonAnimation m_Ani;

	private void Awake()
	{
		m_Ani = GetComponent<SkeletonAnimation>();
	}

	// DD lifts the steel bridge off it
	public void Wakeup()
	{
		m_Ani.state.SetAnimation(0, "wakeup", false);
		m_Ani.state.AddAnimation(0, "stay", true, 0f);
	}

	// DD asks it to pull ABI (holding the memory pipe) up
	public void PreRescueABI()
	{
		m_Ani.state.SetAnimation(0, "rescueABI1", false);
		(SceneController.Get().GetCharacterByID(2) as DD_Character06).beginRescuingABI = true;
	}
}
