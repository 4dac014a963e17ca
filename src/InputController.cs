/*
 * Holds shared input state as public fields that other scripts write and read through the static
 * Get; its own Update uses only Ebutton, to complete the dialogue waiting for a click.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    static InputController m_Instance;

    public string XAxis = "Horizontal";
    public string YAxis = "Vertical";
    public string JumpButton = "Jump";
    /// <summary>
    /// Horizontal steering value; IOSMoveController writes -1, 0 or 1 here.
    /// </summary>
    public float x;
    public float y;
    public bool jump;
    public bool Ebutton;
    public bool Qbutton;
    public bool Cbutton;
    public bool Tbutton;
    public bool lockInput;
    public bool lockJump;

    public bool IOS;

    void Awake()
    {
        m_Instance = this;
        lockInput = false;
        lockJump = false;
    }

    void Update()
    {
        // Ebutton is not reset here, so completion is attempted every frame it stays true while
        // input is unlocked.
        if (!lockInput && Ebutton && DialogueMgr.Get() != null)
        {
            DialogueController dialog = DialogueMgr.Get().GetNeedClickDialogue();
            if (dialog != null && dialog.canClick)
            {
                DialogueMgr.Get().SetDialogueComleteByGenID(dialog.genID, true, dialog.transform);
            }
        }
    }

    public static InputController Get()
    {
        return m_Instance;
    }

	public void SetX(float xOffset) {
		x = xOffset;
	}

	public void SetJump(bool isJump) {
		jump = isJump;
	}
}
