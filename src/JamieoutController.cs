/*
 * Scripts one Spine-animated character by reacting to the start, complete and event callbacks it
 * inherits from AnimationStateListener. It chains its own animations, sets flags on the
 * JamieFollowController on the same GameObject, and changes other scene objects that it fetches
 * from SceneController by numeric ID. HideSomePart and Visible change the skeleton's slot
 * attachments directly: one clears slots, the other restores them from the default skin. After
 * HideSomePart sets talkCantMove, Update repeats a dialogue line and a sound every ten seconds.
 * FindTurtle starts a two-step talk sequence, and a coroutine then hands control back to the
 * follow controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;
//角色个性化控制器
public sealed class JamieoutController : AnimationStateListener
{
    /// <summary>
    /// Assigned in Start, so every handler below that uses it expects Start to have run and the
    /// component to be present on this GameObject.
    /// </summary>
    private JamieFollowController m_FollowCtrl;
    /// <summary>
    /// Only HideSomePart sets this in this class, and this class never sets it back to false.
    /// </summary>
    public bool talkCantMove;//表示不能交谈，在分离部件之后，需要执行的动作。
    /// <summary>
    /// Seconds counted while talkCantMove is set; reset to zero each time it passes 10.
    /// </summary>
    private float m_TalkTime;

    protected override void Start()
    {
        base.Start();
        m_FollowCtrl = GetComponent<JamieFollowController>();
    }

    public void HideSomePart()
    {
        // Walks every slot in the skeleton's slot array and looks at the attachment each one
        // currently shows.
        Slot[] bones = m_Animation.Skeleton.Slots.Items;

        int i = 0;
        int count = bones.Length;

        for (; i < count; i++)
        {
            // A slot loses its attachment unless it shows one of the four named parts; slots that
            // already have no attachment are skipped, so only those four parts stay drawn.
            if (bones[i].Attachment != null
                && bones[i].Attachment.Name != "Jamie_brain" && bones[i].Attachment.Name != "Jamie_cover"
                && bones[i].Attachment.Name != "Jamie_line" && bones[i].Attachment.Name != "Jamie_newbase")
                bones[i].Attachment = null;
        }

        // Starts the repeating talk prompt in Update.
        talkCantMove = true;
    }

    void Update()
    {
        if (talkCantMove)
        {

            // Builds up frame time; at 60 fps about 600 frames pass before the branch below runs.
            m_TalkTime += Time.deltaTime;

            // Strictly greater than 10, so the line plays just after ten seconds and then again
            // every ten seconds after each reset.
            if (m_TalkTime > 10)
            {
               m_TalkTime = 0;
                DialogueMgr.Get().AddDialogue(20, 30118, false, 0, 0f, string.Empty, true);
                AudioController.Play("jamie_talk", transform.position);
            }
        }
    }

    //======================================================
    //该方法测试通过，用于JAMIE状态切换界面的快速转换。
    public void Visible(int partID)
    {
        // For each slot, the switch checks the slot's data name and sets its attachment from the
        // skeleton data's default skin: part 1 body, hands and legs, part 2 hands and legs, part 3
        // the fan pieces. Slots whose names don't match are left as they are.
        Slot[] bones = m_Animation.Skeleton.Slots.Items;
        int i = 0;
        int count = bones.Length;
        for (; i < count; i++)
        {
            // partID is tested again for every slot, and the result depends only on the slot name,
            // so the order of the slots does not matter.
            switch (partID)
                {
                    //找到并且显示手和脚部分。
                    case 1:
                        // The attachments are looked up by slot index and name. Jamie_hand3 and
                        // Jamie_hand4 get the attachments stored under Jamie_hand1 and
                        // Jamie_hand2, and both Jamie_leg3 and Jamie_leg4 get Jamie_leg, so
                        // several slots can show the same attachment.
                        if (bones[i].Data.Name == "Jamie_body1")
                        {   bones[i].Attachment = m_Animation.Skeleton.Data.DefaultSkin.GetAttachment(m_Animation.Skeleton.FindSlotIndex("Jamie_body1"), "Jamie_body1");      }
                        else
                        if (bones[i].Data.Name == "Jamie_body2")       
                        {   bones[i].Attachment = m_Animation.Skeleton.Data.DefaultSkin.GetAttachment(m_Animation.Skeleton.FindSlotIndex("Jamie_body2"), "Jamie_body2");      }
                        else
                        if (bones[i].Data.Name == "Jamie_hand3")        
                        {   bones[i].Attachment = m_Animation.Skeleton.Data.DefaultSkin.GetAttachment(m_Animation.Skeleton.FindSlotIndex("Jamie_hand1"), "Jamie_hand1");      }
                        else
                        if (bones[i].Data.Name == "Jamie_hand4")           
                        {   bones[i].Attachment = m_Animation.Skeleton.Data.DefaultSkin.GetAttachment(m_Animation.Skeleton.FindSlotIndex("Jamie_hand2"), "Jamie_hand2");      }
                        else 
                        if (bones[i].Data.Name == "Jamie_leg3"||bones[i].Data.Name == "Jamie_leg4")
                        {  bones[i].Attachment = m_Animation.Skeleton.Data.DefaultSkin.GetAttachment(m_Animation.Skeleton.FindSlotIndex("Jamie_leg"), "Jamie_leg");      }
                      
                        break;
                    //显示手和脚
                    case 2:
                        // Jamie_leg and Jamie_leg2 both get the Jamie_leg attachment.
                        if (bones[i].Data.Name == "Jamie_hand1")
                        { bones[i].Attachment = m_Animation.Skeleton.Data.DefaultSkin.GetAttachment(m_Animation.Skeleton.FindSlotIndex("Jamie_hand1"), "Jamie_hand1"); }
                        else
                            if (bones[i].Data.Name == "Jamie_hand2")
                            { bones[i].Attachment = m_Animation.Skeleton.Data.DefaultSkin.GetAttachment(m_Animation.Skeleton.FindSlotIndex("Jamie_hand2"), "Jamie_hand2"); }
                            else
                            if ((bones[i].Data.Name == "Jamie_leg") || (bones[i].Data.Name == "Jamie_leg2"))
                            { bones[i].Attachment = m_Animation.Skeleton.Data.DefaultSkin.GetAttachment(m_Animation.Skeleton.FindSlotIndex("Jamie_leg"), "Jamie_leg"); }

                        break;


                    case 3:

                        // Jamie_fan and Jamie_fan2 both get the Jamie_fan attachment.
                        if (bones[i].Data.Name == "Jamie_fan" || bones[i].Data.Name == "Jamie_fan2")
                        { bones[i].Attachment = m_Animation.Skeleton.Data.DefaultSkin.GetAttachment(m_Animation.Skeleton.FindSlotIndex("Jamie_fan"), "Jamie_fan"); }
                        else
                            if (bones[i].Data.Name == "Jamie_fanbase")
                            { bones[i].Attachment = m_Animation.Skeleton.Data.DefaultSkin.GetAttachment(m_Animation.Skeleton.FindSlotIndex("Jamie_fanbase"), "Jamie_fanbase"); }
                       
                        break;


                    // Any other partID changes nothing.
                    default:                       
                        break;
                }
        }                  
    }

    //======================================================

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        // Switches on the name of the entry that has just become current on the track that
        // started.
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "jamie_withcoat":
                // The coat sequence stops following and clears track 1, so no overlay plays while
                // the coat animations run.
                m_FollowCtrl.follow = false;
                StopState(1);
                break;

            case "jamie_flystay":
            case "jamie_flystay_withcoat":
            case "jamie_flywalk":
            case "jamie_flywalk_withcoat":
                // Any of the four flying animations forces jamie_flytail onto track 1, on top of
                // the track that started.
                ForceChangeToState("jamie_flytail", 1, true);
                break;

            case "jamie_sit":
                StopState(1);
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        // Chains animations: when each one completes, the case picks the next one and any side
        // effects.
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "jamie_dying2":
                ChangeToState("jamie_dying", trackIndex, true);
                break;

            case "jamie_goodtogo":
                // Marks the DiyJamieController on object 21 as revived.
                SceneController.Get().GetSkeletonAnimationByID(21).
                    GetComponent<DiyJamieController>().hasRevive = true;
                break;

            case "jamie_sit":
                ChangeToState("jamie_sitstay", trackIndex, true);
                break;

            case "jamie_up":
                ChangeToState("jamie_flywalk", trackIndex, true);
                break;

            case "jamie_withcoat":
                // jamie_withcoat moves the object by (-2.8852, -1.4612) and jamie_withcoat2
                // subtracts the same vector, so the pair leaves no net move. For example, x goes
                // 10 to 7.1148 and back to 10.
                transform.position += new Vector3(-2.8852f, -1.4612f, 0);
                // holdObject is set before jamie_withcoat2 plays.
                m_FollowCtrl.holdObject = true;
                ChangeToState("jamie_withcoat2", trackIndex, false);
                break;

            case "jamie_withcoat2":
                transform.position -= new Vector3(-2.8852f, -1.4612f, 0);
                ChangeToState("jamie_withcoat3", trackIndex, false);
                break;

            case "jamie_withcoat3":
                // When the coat sequence ends, following resumes, objects 20 and 23 are mirrored,
                // and flyToDDHeadPercent restarts from 0.
                m_FollowCtrl.follow = true;
                SceneController.Get().GetSkeletonAnimationByID(20).Skeleton.FlipX = true;
                SceneController.Get().GetSkeletonAnimationByID(23).Skeleton.FlipX = true;
                m_FollowCtrl.flyToDDHeadPercent = 0;
                ChangeToState("jamie_flystay_withcoat", trackIndex, false);
                // Object 22's turtle may fly away only if the hat listener on object 24 reports
                // onABI at this moment.
                if (SceneController.Get().GetSkeletonAnimationByID(24).
                    GetComponent<Hat_AnimationsStateListener>().onABI)
                {
                    SceneController.Get().GetSkeletonAnimationByID(22).
                        GetComponent<Turtle_AnimationStateListener>().canFlyAway = true;
                }
                break;
        }
    }

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        // Switches on the names of Spine events placed inside this character's animations.
        switch (e.Data.Name)
        {
            case "A_jamie_getcoat":
                SceneController.Get().PlayAnimation(23, "coat_change", false, true);
                // The coat pickup reattaches object 23's BoneFollower to bone "bone" of skeleton
                // 20, 1.48 units below it, and first places it at this object's x and y with a
                // fixed z of -1.29.
                BoneFollower bf = SceneController.Get().GetSkeletonAnimationByID(23).
                    GetComponent<BoneFollower>();
                bf.boneName = "bone";
                bf.SkeletonRenderer = SceneController.Get().GetSkeletonAnimationByID(20);
                bf.offset = new Vector3(0, -1.48f, 0);
                bf.transform.position = new Vector3(transform.position.x,
                    transform.position.y, -1.29f);
                AudioController.Play("jamie_pickup_cloth", transform.position);
                break;

            case "D_jamie_00001":
                // The first two dialogue events anchor their lines at bone "bone5"; the third
                // shows a subtitle instead.
                DialogueMgr.Get().AddDialogue(20, 30101, false, 0, 0f, "bone5");
                AudioController.Play("jamie_talk", transform.position);
                break;

            case "D_jamie_00002":
                DialogueMgr.Get().AddDialogue(20, 30102, false, 0, 0f, "bone5");
                AudioController.Play("jamie_talk", transform.position);
                break;

            //=============================================        
            case "D_jamie_00003":
                DialogueMgr.Get().AddSubtitle(20, 30105);
                AudioController.Play("jamie_talk", transform.position);
                break;
        }
    }

    public void FindTurtle()
    {
        // Sets the follow controller to AnimatorWalk before talking; FindTurtle_2 sets it back to
        // Idle.
        m_FollowCtrl.m_CurState = JamieFollowController.State.AnimatorWalk;
        DialogueMgr.Get().AddDialogue(20, 30094);
        AudioController.Play("jamie_talk", transform.position);
        ChangeToState("jamie_flytalk3", 0, false);
        // The coroutine is started by name, and each call starts one more instance of it.
        StartCoroutine("FindTurtle_2");
    }

    IEnumerator FindTurtle_2()
    {
        // The second line plays after 3 s. Following resumes 2 s later, 5 s after FindTurtle.
        yield return new WaitForSeconds(3);
        DialogueMgr.Get().AddDialogue(20, 30095);
        AudioController.Play("jamie_talk", transform.position);
        ChangeToState("jamie_flytalk2", 0, false);
        yield return new WaitForSeconds(2);
        m_FollowCtrl.m_CurState = JamieFollowController.State.Idle;
        m_FollowCtrl.follow = true;
    }
}
