/*
 * Drives a screen UI from the turtle's Spine animation. Starting some animations scales the panel
 * in with a TweenScale and plays a sound. Finishing some animations chains the next one, and
 * CloseUI scales the panel out and then hides it.
 */
using Spine;
using System.Collections;
using UnityEngine;


public sealed class TurtleUI_AnimationStateListener : AnimationStateListener
{
    TweenScale m_Ts;
    public bool knowCode = false;
    /// <summary>
    /// Set once the "pass word" animation completes.
    /// </summary>
    public bool hasInputCode=false;
    protected override void Start()
    {
        base.Start();
        m_Ts = GetComponent<TweenScale>();
        gameObject.layer = LayerMask.NameToLayer("UI");
        // The panel starts hidden and stays so until something activates it.
        gameObject.SetActive(false);

    }
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "on":
                // "on" also starts animation "on" on scene skeleton 26.
                SceneController.Get().PlayAnimation(26, "on", false, true);
                m_Ts.enabled = true;
                m_Ts.PlayForward();
                AudioController.Play("screen_open", new Vector3(482.4f, 252.2f, 0));
                break;
            case "pass word":
                m_Ts.enabled = true;
                m_Ts.PlayForward();
                AudioController.Play("inputcode", new Vector3(482.4f, 252.2f, 0));
                break;
            case "stay2":
                m_Ts.enabled = true;
                m_Ts.PlayForward();
                AudioController.Play("screen_loop", new Vector3(482.4f, 252.2f, 0));
                break;
            case "start":
                AudioController.Play("turtle_start", new Vector3(482.4f, 252.2f, 0));
                break;
        }
    }
    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "on":
                // Completion hands off to a looping idle, so each of these animations plays once.
                ChangeToState("stay", trackIndex, true);
                break;
            case "pass word":
                hasInputCode = true;
                SceneController.Get().PlayAnimation(26, "stay2", false, true);
                break;
            case "start":
                ChangeToState("stay2", trackIndex, true);
                break;
        }
    }
    public void CloseUI()
    {
        // StartCoroutine needs an active object, so a panel that is already hidden is left alone.
        if (gameObject.activeSelf)
        {
            m_Ts.PlayReverse();
            // The 0.2 second wait lets the reverse tween play before the object is deactivated,
            // while the exit button is hidden straight away.
            StartCoroutine(DelayClose());
            GameObject.Find("UI Root/UI/TurtleScreenExit").SetActive(false);
        }
    }
    IEnumerator DelayClose()
    {
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
    }
}
