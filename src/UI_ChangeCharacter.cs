/*
 * Switches player control between ABI and DD on a click or the Q button. Switch first checks that
 * no switch is in progress and that the current character is controllable and grounded. It then
 * re-targets the follows and the camera, makes the other character current and calls
 * ChangeCharacter. ChangeCharacter swaps the head icon and forces that character's switch
 * animation. m_Switching blocks further switches until that listener reports changeComplete.
 */
using UnityEngine;

public class UI_ChangeCharacter : MonoBehaviour
{
    public GameObject abiHead;
    public GameObject ddHead;

    private bool m_Switching;
    private AnimationStateListener m_Switched;

    void Update()
    {
        // Apart from ResetState, m_Switching is cleared only here, through changeComplete on the
        // listener saved by ChangeCharacter.
        if (m_Switching && m_Switched != null && m_Switched.changeComplete)
        {
            m_Switching = false;
        }
        if (InputController.Get().Qbutton)
        {
            Switch();
        }
    }

    void OnClick()
    {
        Switch();
    }

    public void Visible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    // the player's switch: the other one becomes current and gets control once its switch animation is done
    public void Switch()
    {
        SceneController sc = SceneController.Get();
        Character cur = sc.curCharacter;
        if (m_Switching || !sc.canChangeCharacter || cur == null || !cur.canControl || !cur.isGrounded)
        {
            return;
        }
        // Any current character that is not ABI switches to ABI, so from DD the target is ABI.
        bool toABI = cur.ani.globalID != (int)CharacterID.ABI;
        Character next = sc.GetCharacterByID(toABI ? (int)CharacterID.ABI : (int)CharacterID.DD);
        if (next == null)
        {
            return;
        }
        cur.canControl = false;
        cur.velocity.x = 0;
        // The new current character stops following, and the previous one follows it.
        next.follow.SetTarget(null);
        cur.follow.SetTarget(next.ani);
        if (Camera.main != null && Camera.main.GetComponent<CameraController>() != null)
        {
            Camera.main.GetComponent<CameraController>().SetTarget(next.transform.Find("target"));
        }
        sc.curCharacter = next;
        ChangeCharacter(toABI);
    }

    // the current character was set to ABI (true) or DD: it plays its switch animation, then it is controllable
    public void ChangeCharacter(bool isABI)
    {
        ChangeCharacterImmediately(isABI);
        if (UIController.Instance.throwCtrl != null)
        {
            UIController.Instance.throwCtrl.Visible(true);
        }
        Character next = SceneController.Get().GetCharacterByID(isABI ? (int)CharacterID.ABI : (int)CharacterID.DD);
        if (next.aniStateListener != null)
        {
            m_Switching = true;
            m_Switched = next.aniStateListener;
            // Clearing changeComplete before forcing the animation makes Update wait for this
            // switch, not for an earlier one.
            m_Switched.changeComplete = false;
            m_Switched.ForceChangeToState(isABI ? "ABI_switchcharacter" : "DD_switchcharacter");
        }
    }

    // the head shows ABI (true) or DD at once
    public void ChangeCharacterImmediately(bool isABI)
    {
        abiHead.SetActive(isABI);
        ddHead.SetActive(!isABI);
    }

    public void ResetState(bool isABI, bool switching)
    {
        ChangeCharacterImmediately(isABI);
        m_Switching = switching;
    }
}
