/*
 * Spine listener for an injured robot. Until rescued, Update periodically queues one of two help
 * lines whenever the dialogue manager is idle, with a sound and a talk clip. While m_Wiggle is on,
 * LateUpdate jitters wiggleBone in a three-step cycle every 0.05 s. The start, complete and event
 * callbacks set rescued, toggle wiggling, switch interactive fields 101 and 102, and return
 * finished clips to idle loops.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public sealed class InjuredRobot_AnimationStateListener : AnimationStateListener
{
    /// <summary>
    /// Moved directly by LateUpdate; must be assigned while wiggling.
    /// </summary>
    public Transform wiggleBone;

    public float helpDialogueTime;

    public bool rescued;

    bool m_Wiggle;

    int m_Count;

    float m_WiggleCurTime;

    float m_HelpCurTime;

    void Awake()
    {
        m_Wiggle = true;
    }

    void Update()
    {
        if (rescued == false)
        {
            // The timer keeps running while a dialogue plays and resets only when a help line is
            // queued. Once helpDialogueTime has passed, the next line is queued on the first frame
            // the current dialogue is complete.
            m_HelpCurTime += Time.deltaTime;

            if (m_HelpCurTime > helpDialogueTime)
            {
                if (DialogueMgr.Get().CurDialogueComplete())
                {
                    m_HelpCurTime = 0;
                    DialogueMgr.Get().AddDialogue
                        (3, 40009 + Random.Range(0, 2), 
                        false, 0, 0, 
                        "bone4", true, 
                        DialogueMgr.LocationType.None, false);

                    AudioController.Play("injurerobot_savelife", transform.position, null);
                    ChangeToState("stay_talk", 0, false);
                }
            }
        }
    }

    void LateUpdate()
    {
        if (m_Wiggle)
        {
            m_WiggleCurTime += Time.deltaTime;
            // Steps every 0.05 s and carries the remainder. A 0.12 s frame takes one step and
            // leaves 0.07 s, so there is at most one step per frame.
            if (m_WiggleCurTime >= 0.05f)
            {
                m_WiggleCurTime -= 0.05f;
                switch (m_Count)
                {
                    case 0:
                        // The three offsets cancel: y gets +0.005, -0.0025, -0.0025 and x gets
                        // -0.01, +0.01. Every third step, the bone is back where the cycle began.
                        wiggleBone.position += new Vector3(0, 0.005f, 0);
                        break;

                    case 1:
                        wiggleBone.position += new Vector3(-0.01f, -0.0025f, 0);
                        break;

                    case 2:
                        wiggleBone.position += new Vector3(0.01f, -0.0025f, 0);
                        break;
                }
                m_Count = (m_Count + 1) % 3;
            }
        }
    }
    
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch(state.GetCurrent(trackIndex).animation.Name)
        {
            case "rescue":
                // Setting rescued stops the help-line loop in Update.
                rescued = true;
                break;

            case "disappeared":
                rescued = true;
                m_Wiggle = false;
                break;

            case "scared":
                SceneController.Get().SetInteractiveFieldByID(101, false);
                break;

            case "stand_talk":
                AudioController.Play("injurerobot_talk", transform.position, null);
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch(state.GetCurrent(trackIndex).animation.Name)
        {
            case "stay2":
            case "stay_talk":
                ChangeToState("stay", trackIndex, true);
                break;

            case "rescue":
                ChangeToState("stand", trackIndex, true);
                break;

            case "scared":
                // Wiggling resumes after the scared clip. Field 102 is enabled here, while field
                // 101 was disabled when the clip started.
                m_Wiggle = true;
                ChangeToState("scared_stay", trackIndex, true);
                SceneController.Get().SetInteractiveFieldByID(102, true);
                break;
        }
    }

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        switch(e.Data.Name)
        {
            case "A_injuredrobot_wiggle":
                // Stops wiggling and pins z to 0.03.
                m_Wiggle = false;
                transform.position = new Vector3(transform.position.x, transform.position.y, 0.03f);
                break;

            case "S_injuredrobot_rescue":
                AudioController.Play("metal_drop", transform.position, null);
                break;
        }
    }
}
