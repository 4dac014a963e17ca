/*
 * Drives a head object with a legacy Unity Animation and with Spine callbacks. Move plays its move
 * clip and animation "B" on object 7, and the event and completion handlers change its attachment,
 * position and subtitles. Update watches triggers 71 and 72 and then steps through a short
 * dialogue chain. m_GenID and m_Count track that chain, and SetDialogue lets other code set them.
 */
using UnityEngine;
using Spine;
public sealed class RobotHeadController : AnimationStateListener
{
    private UnityEngine.Animation ani;
    /// <summary>
    /// While set, Update waits until the dialogue with ID m_GenID completes before moving to the
    /// next step.
    /// </summary>
    private bool m_NeedWaitDialogue;//是否要等对话复合终止条件才能往下走
    /// <summary>
    /// Generated ID returned by AddDialogue, used to check whether that line has finished.
    /// </summary>
    private int m_GenID;
    /// <summary>
    /// Chain step: Update itself moves from 0 to 1, and any other value comes only from
    /// SetDialogue.
    /// </summary>
    private int m_Count;

    void Awake()
    {
        ani = GetComponent<UnityEngine.Animation>();
    }

    public void Move()
    {
        ani.Play("RobotHeadMove");
        SceneController.Get().PlayAnimation(7, "B", true, true);
    }

    void Move_Extra1()
    {
        SceneController.Get().PlayAnimation(4, "chamberlain_passtube", true, true);
        ani.Play("RobotHeadMove2");
    }

    void Move_Extra2()
    {
        // Sets the camera's Y offset to 16.12 and makes the Rigidbody non-kinematic so physics
        // moves the head from here on.
        Camera.main.GetComponent<CameraOffsetYZController>().ChangeY(true, false, 16.12f);
        SceneController.Get().PlayAnimation(4, "chamberlain_awake_stay", true, true);
        GetComponent<Rigidbody>().isKinematic = false;
    }


    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        switch (e.Data.Name)
        {
            case "D_Chamberlain_1":
                DialogueMgr.Get().AddSubtitle(8, 30012);
                AudioController.Play("Chamberlain_talk", transform.position);
                break;

            case "D_Chamberlain_02":
                DialogueMgr.Get().AddSubtitle(8, 30014);
                AudioController.Play("Chamberlain_talk", transform.position);
                break;

            //===========================
            case "A_Chamberlain_translate1":
                // Detaches the head from the bone it followed, un-mirrors skeleton 4, and resets
                // local position and scale so the head sits at its parent's origin, 0.009 forward
                // in z.
                GetComponent<BoneFollower>().enabled = false;
                SceneController.Get().GetSkeletonAnimationByID(4).Skeleton.FlipX = false;
                transform.localPosition = new Vector3(0,0, 0.009f);
                transform.localScale = Vector3.one;
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "chamberlain_jamierescued7":
                // Sets a fixed local offset before holding the rescued pose.
                transform.localPosition = new Vector3(-0.0773f, 0.9258f, 0.009f);
                ChangeToState("chamberlain_jamierescued7_stay", trackIndex, false);
                break;
        }
    }

    void Update()
    {
        // Each trigger counts only if it exists and its connected object 1 is present. Clearing it
        // after handling makes each one fire once, and the else means trigger 72 is checked only
        // in frames where 71 did not fire.
        if (SceneController.Get().GetTriggerByID(71) && SceneController.Get().GetTriggerByID(71).
            GetConnetObjectByID(1))
        {
            DialogueMgr.Get().AddDialogue(4, 30050);
            AudioController.Play("Chamberlain_talk", transform.position);
            //=========================专门为第五个场景预留的触发器器
            SceneController.Get().SetTriggerByID(71, false);
        }
        else
        if (SceneController.Get().GetTriggerByID(72) && SceneController.Get().GetTriggerByID(72).
            GetConnetObjectByID(1))
        {
            m_GenID = DialogueMgr.Get().AddDialogue(new Vector3(0.15f, 1.05f, 0), 30051);
            AudioController.Play("Chamberlain_talk", transform.position);
            SceneController.Get().SetTriggerByID(72, false);
            // Arms the chain so the next completion of the 30051 line moves it on.
            m_NeedWaitDialogue = true;
        }

        if (m_NeedWaitDialogue && DialogueMgr.Get().DialogueCompleteByGenID(m_GenID))
        {
            if (m_Count == 0)
            {
                m_GenID = DialogueMgr.Get().AddDialogue(1, 30052);
                m_Count = 1; AudioController.Play("ABI_talk", SceneController.Get().GetCharacterByID(1).transform.position);
            }
            else
            if (m_Count == 1)
            {
                DialogueMgr.Get().AddDialogue(new Vector3(0.15f, 1.05f, 0), 30053);
                m_NeedWaitDialogue = false;
                AudioController.Play("Chamberlain_talk", transform.position);
            }
            else
            if (m_Count == 2)
            {
                DialogueMgr.Get().AddDialogue(4, 30055);
                AudioController.Play("Chamberlain_talk", transform.position);
                m_NeedWaitDialogue = false;
                SceneController.Get().SetTriggerByID(73, false);
            }
        }
    }

    /// <summary>
    /// Overwrites all three chain fields; for example, SetDialogue(true, id, 2) makes the next
    /// completion of id play 30055 and clear trigger 73.
    /// </summary>
    public void SetDialogue(bool needWaitDialogue, int genID, int count)
    {
        m_NeedWaitDialogue = needWaitDialogue;
        m_GenID = genID;
        m_Count = count;
    }
}
