using UnityEngine;

public class UISkiingJumpController : MonoBehaviour
{
    private bool m_CanJump;

    // DD glides on towards the next obstacle: the button works
    public void OverObstacle()
    {
        m_CanJump = true;
    }

    // DD is up again after a fall and glides on
    public void GetUp()
    {
        SceneController.Get().GetCharacterByID(2).aniStateListener.ChangeToState("DD_walk_glide2", 0, true);
        OverObstacle();
    }

    void OnClick()
    {
        AnimationStateListener dd = SceneController.Get().GetCharacterByID(2).aniStateListener;
        if (m_CanJump && dd.curState == "DD_walk_glide2")
        {
            dd.ChangeToState("DD_walk_glide_jump", 0, false);
        }
    }
}
