/*
 * Runs a switch-panel puzzle in which the on/off states of a list of buttons, combined by the
 * fixed circuit rules in CanUse, decide which scene animations play and which board sprites show.
 * StartScreen opens the board once per cycle and starts a seven-second timer that forces an
 * overload. Two seconds after that, Close clears the overload and allows another press. Toggling a
 * switch while circuit 4 is live starts NormalRun, which overloads the board after two seconds.
 * Room and floor entry methods re-evaluate the same open and overload flags and redraw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ElectricButtonsController : MonoBehaviour
{
    /// <summary>
    /// CanUse and RefreshBoard index entries 0 through 6, so the list needs at least seven buttons.
    /// </summary>
    public List<ElectricButtonState> buttonList;

    /// <summary>
    /// Assigned in Awake, so Get returns whichever instance woke last.
    /// </summary>
    private static ElectricButtonsController m_Instance;
    public bool open;
    public bool overload;
    /// <summary>
    /// Gates StartScreen so only one open cycle runs at a time; it is set back to true only at the
    /// end of Close.
    /// </summary>
    private bool canPress;

    /// <summary>
    /// When true, NormalRun clears it, takes control from the paw and gives it back to a character.
    /// </summary>
    public bool controlPaw;

    public static ElectricButtonsController Get()
    {
        return m_Instance;
    }

    void Awake()
    {
        m_Instance = this;

        for (int i = 0, size = buttonList.Count; i < size; i++)
        {
            // Every switch starts on, so every circuit in CanUse starts out live.
            buttonList[i].state = true;
        }
        canPress = true;
        open = false;
        overload = false;
    }

    public void StartScreen()
    {
        if (canPress)
        {
            canPress = false;
            open = true;

            RefreshBoard();
            RefreshAnimation();

            // Started by name so that ElectricToFirstFloor can stop it with the same string.
            StartCoroutine("DelayOverload");
        }
    }

    IEnumerator DelayOverload()
    {
        yield return new WaitForSeconds(7);
        // Overload changes the flags only if the board is still open and circuit 4 is live, but
        // Close runs in either case.
        Overload();

        RefreshBoard();

        StartCoroutine(Close());
    }

    public void Overload()
    {
        if (open && CanUse(4))
        {
            overload = true;
            open = false;

            RefreshAnimation();
        }
    }

    public void PressSwitch(int switchID)
    {
        bool state = buttonList[switchID].state;
        buttonList[switchID].state = !state;
        // The variable holds the old value: turning a switch on plays "onoff" and turning it off
        // plays "onoff2". The skeleton ID is 81 plus the switch, so switch 3 animates skeleton 84.
        string animationName = state ? "onoff2" : "onoff";
        SceneController.Get().GetSkeletonAnimationByID(81 + switchID).state.SetAnimation(0, animationName, false);

        RefreshAnimation();

        // A new NormalRun starts on each qualifying press, so several can be pending at once.
        if (open && CanUse(4))
        {
            StartCoroutine(NormalRun());
        }
    }

    public void EnterElectricRoom()
    {
        if (open && CanUse(4))
        {
            open = false;
            overload = true;
        }

        if (overload)
        {
            StartCoroutine(Close());
        }

        RefreshBoard();
    }

    public void EnterSecondFloor()
    {
        if (open && CanUse(4))
        {
            open = false;
            overload = true;
        }

        RefreshAnimation();
    }

    public void ElectricToFirstFloor()
    {
        // If this runs before the seven seconds pass, neither Overload nor Close is reached from
        // that timer.
        StopCoroutine("DelayOverload");

        RefreshAnimation();

        if (open && CanUse(4))
        {
            // Trigger 64 is enabled only while the board is open and circuit 4 is live.
            SceneController.Get().SetTriggerByID(64, true);
        }
        else
        {
            SceneController.Get().SetTriggerByID(64, false);
        }
    }

    IEnumerator Close()
    {
        yield return new WaitForSeconds(2f);

        overload = false;

        RefreshBoard();

        canPress = true;
    }

    IEnumerator NormalRun()
    {
        yield return new WaitForSeconds(2f);

        open = false;
        overload = true;
        RefreshAnimation();

        if (controlPaw)
        {
            controlPaw = false;
            SceneController.Get().GetSkeletonAnimationByID(90).GetComponent<PawController>().canControl = false;
            // If character 2 is following a target, control goes to character 1; otherwise it goes
            // to character 2.
            if (SceneController.Get().GetCharacterByID(2).follow.GetTarget())
            {
                SceneController.Get().GetCharacterByID(1).canControl = true;
            }
            else
            {
                SceneController.Get().GetCharacterByID(2).canControl = true;
            }
            SceneController.Get().canChangeCharacter = true;
        }
    }

    public bool CanControlPaw()
    {
        return open && CanUse(6);
    }

    /// <summary>
    /// Every circuit except 0 and 2 needs switch 1, and circuits 3 to 5 also need switch 3. For
    /// example, with switches 1 and 3 on but switch 4 off, CanUse(4) is false. Any other ID gives
    /// false.
    /// </summary>
    private bool CanUse(int switchID)
    {
        switch (switchID)
        {
            case 0:
                return buttonList[0].state && buttonList[1].state;
            case 1:
                return buttonList[1].state;
            case 2:
                return buttonList[2].state;
            case 3:
                return buttonList[1].state && buttonList[3].state;
            case 4:
                return buttonList[1].state && buttonList[3].state && buttonList[4].state;
            case 5:
                return buttonList[1].state && buttonList[3].state && buttonList[5].state;
            case 6:
                return buttonList[1].state && buttonList[6].state;
            default:
                return false;
        }
    }

    private void RefreshAnimation()
    {
        if (open && CanUse(0))
        {
            SceneController.Get().PlayAnimation(88, "open", false, true, 1f, 0);
        }
        else
        {
            SceneController.Get().PlayAnimation(88, "off", false, true, 1f, 0);
        }

        if (open && CanUse(2))
        {
            SceneController.Get().PlayAnimation(89, "open", false, true, 1f, 0);
        }
        else
        {
            SceneController.Get().PlayAnimation(89, "off", false, true, 1f, 0);
        }

        if (open && CanUse(3))
        {
            SceneController.Get().PlayAnimation(92, "open", false, true, 1f, 0);
        }
        else
        {
            SceneController.Get().PlayAnimation(92, "off", false, true, 1f, 0);
        }

        // Unlike the other lights, this one stays in "overdrive" during overload as well as while
        // the board is open.
        if ((open || overload) && CanUse(4))
        {
            SceneController.Get().PlayAnimation(91, "overdrive", false, true, 1f, 0);
        }
        else
        {
            SceneController.Get().PlayAnimation(91, "off", false, true, 1f, 0);
        }

        if (open && CanUse(5))
        {
            SceneController.Get().PlayAnimation(86, "kai", false, true, 1f, 0);
        }
        else
        {
            SceneController.Get().PlayAnimation(86, "guan", false, true, 1f, 0);
        }
    }

    private void RefreshBoard()
    {
        // Each of buttons 0 to 3 is shown only while the board is open and its own circuit is
        // live.
        for (int i = 0; i < 4; i++)
        {
            if (open && CanUse(i))
            {
                buttonList[i].GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                buttonList[i].GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        // The open state takes priority: the board loops "overdrive" while open, shows "red" when
        // overloaded, and shows "off" otherwise.
        if (open && CanUse(4))
        {
            buttonList[4].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "overdrive", true);
        }
        else if (overload && CanUse(4))
        {
            buttonList[4].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "red", false);
        }
        else
        {
            buttonList[4].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "off", false);
        }

        // Button 5 also requires switch 4 to be off, although CanUse(5) does not check switch 4.
        if (open && CanUse(5) && !buttonList[4].state)
        {
            buttonList[5].GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            buttonList[5].GetComponent<SpriteRenderer>().enabled = false;
        }

        if (open && CanUse(6))
        {
            buttonList[6].GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            buttonList[6].GetComponent<SpriteRenderer>().enabled = false;
        }

        // The handle stays on through an overload until Close clears the flag.
        if (open || overload)
        {
            SceneController.Get().PlayAnimation(93, "handle_on", false, true, 1f, 0);
        }
        else
        {
            SceneController.Get().PlayAnimation(93, "handle_off", false, true, 1f, 0);
        }
    }
}
