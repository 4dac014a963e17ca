/*
 * Reacts to Spine animation start, complete and end callbacks and to custom animation events for
 * the ABI_Character04 on the same object. It plays sounds, chains each finished animation into the
 * next one, and nudges the transform so the body stays where an animation left it. It also drives
 * dialogue, Jamie and other scene animations through SceneController and DialogueMgr. Ladder
 * motion is split across two parts: a climb event sets a flag, a timer and a duration, and Update
 * then moves the body between two entries of m_ClimbPointArray chosen by curFloor. Both
 * m_ClimbPointArray and curFloor must already point at the right rungs when that event fires.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every handler calls the base handler first and then branches on a hard-coded animation or event
/// name; any name not listed falls through to a no-op default.
/// </summary>
public sealed class ABI_AnimationStateListener04 : AnimationStateListener
{
    /// <summary>
    /// Cached once in Awake; every handler and Update use it without a null check, so the object
    /// must carry an ABI_Character04.
    /// </summary>
    private ABI_Character04 m_Cha;
    /// <summary>
    /// Set by the "A_Abi_climbup" event and cleared by Update once the climb duration has elapsed.
    /// </summary>
    bool m_ClimbUp;
    [HideInInspector]
    public bool m_ClimbDown;
    [HideInInspector]
    public bool m_ClimbDownSlide;

    /// <summary>
    /// Seconds since the last climb event. Up and down climbs share this timer, and each climb
    /// event resets it to zero.
    /// </summary>
    float m_CurTime;
    /// <summary>
    /// The time of the last key of whichever curve the latest climb event picked.
    /// </summary>
    float m_Duration;

    /// <summary>
    /// Keys are ladder indices 0 to 3 and each value lists that ladder's children in sibling order.
    /// Missing or childless ladders get no key, so the keys can have gaps.
    /// </summary>
    public Dictionary<int, List<Transform>> ladderDic;
    /// <summary>
    /// Update uses the curve value as the fraction of the way from one rung to the next, so it
    /// should run from 0 to 1. It needs at least one key, because its last key is indexed directly.
    /// </summary>
    public AnimationCurve climbUpCurve;
    public AnimationCurve climbDownCurve;

    /// <summary>
    /// Index of the target rung in m_ClimbPointArray. A climb up reads curFloor - 1, so it needs
    /// curFloor &gt;= 1; a climb down reads curFloor + 1, so it needs that rung to exist.
    /// </summary>
    public int curFloor;
    public int floorCount;
    public List<Transform> m_ClimbPointArray;
    /// <summary>
    /// Starts true in Awake and is set back to true whenever ABI_climbUp2_1 or ABI_climbUp2_2
    /// completes.
    /// </summary>
    public bool canLeaveLadder;

    /// <summary>
    /// Builds ladderDic from scene objects named "Ladder0" to "Ladder3". For example, if only
    /// Ladder0 and Ladder2 exist and have children, the dictionary holds keys 0 and 2.
    /// </summary>
    void Awake()
    {
        m_Cha = GetComponent<ABI_Character04>();

        m_ClimbUp = false;
        m_ClimbDown = false;
        m_ClimbDownSlide = false;

        canLeaveLadder = true;

        curFloor = 0;

        ladderDic = new Dictionary<int, List<Transform>>();
        for (int i = 0; i < 4; i++)
        {
            var ladder = GameObject.Find("Ladder" + i);
            if (ladder != null)
            {
                // Each child transform of a ladder counts as one rung, so the child count is the
                // number of rungs.
                int floor = ladder.transform.childCount;
                if (floor > 0)
                {
                    List<Transform> ladderList = new List<Transform>();
                    for (int j = 0; j < floor; j++)
                    {
                        ladderList.Add(ladder.transform.GetChild(j));
                    }
                    ladderDic.Add(i, ladderList);
                }
            }
        }
    }

    /// <summary>
    /// Handles an animation as soon as it starts. The name comes from the entry that is current on
    /// the track, which is the one that just started.
    /// </summary>
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        string name = state.GetCurrent(trackIndex).animation.Name;
        switch (name)
        {
            case "ABI_firstlifthandle":
                // Picks the lift's interaction clip from the lift's current floor: floors 0 to 3
                // map to interact_ABI1 to interact_ABI4, and any other value plays nothing.
                switch(SceneController.Get().GetSkeletonAnimationByID(4).GetComponent<Lift04_AnimationStateListener>().curLiftFloor)
                {
                    case 0:
                        SceneController.Get().PlayAnimation(4, "interact_ABI1", false, true);
                        break;
                    case 1:
                        SceneController.Get().PlayAnimation(4, "interact_ABI2", false, true);
                        break;
                    case 2:
                        SceneController.Get().PlayAnimation(4, "interact_ABI3", false, true);
                        break;
                    case 3:
                        SceneController.Get().PlayAnimation(4, "interact_ABI4", false, true);
                        break;
                }
                break;
            case "ABI_walk_flee":
                // Faces the body unflipped and rotates it back to identity over 0.1 before the
                // slide sound plays.
                m_Cha.ani.Skeleton.FlipX = false;
                m_Cha.RotateBody(Quaternion.identity, 0.1f);
                AudioController.Play("abi_slide", transform.position, null);
                break;
            case "ABI_surprised":
                m_Cha.ani.Skeleton.FlipX = true;
                break;
            case "ABI_rescuedbydd2":
                // Undoes the offsets added for the rescue: the "A_Abi_rescuejump" event adds 0.11
                // on z, and the completion of ABI_rescuedbydd adds (0.4319, 3.0845, 0).
                // Subtracting (0.4319, 3.0845, 0.11) puts the body back on the ground, and DD's
                // head platform is switched off.
                transform.position -= new Vector3(0.4319f, 3.0845f, 0.11f);
                m_Cha.isOnHead = false;
                DD_Character04 dd = SceneController.Get().GetCharacterByID(2) as DD_Character04;
                dd.SetHeadPlatform(false);
                break;
            case "ABI_jump1_1":
                AudioController.Play("ABI_jump1_1", transform.position, null);
                break;
            case "ABI_jump1_3":
                // Picks the landing sound with a 0.5 downward raycast. The "Sound1" layer is
                // tested first and gives the box sound, "Sound2" gives metal, and anything else
                // falls back to sand. Nothing plays unless abijumpVoice is set.
                if (m_Cha.abijumpVoice)
                {
                    if (Physics.Raycast(transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound1")))
                    {
                        AudioController.Play("ABI_jump1_3_box", transform.position, null);
                    }
                    else if (Physics.Raycast(transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound2")))
                    {
                        AudioController.Play("ABI_jump_metal", transform.position, null);
                    }
                    else
                    {
                        AudioController.Play("ABI_jump_sand", transform.position, null);
                    }
                }
                break;
            case "ABI_fnl6":
                // ABI_fnl6 shifts the body twice: 0.174 on x when it starts and 1.9766 when it
                // completes, 2.1506 in total.
                transform.position += new Vector3(0.174f, 0, 0);
                break;
            case "ABI_walk1":
            case "ABI_run":
                // Starts the move sound attached to the transform. HandleEnd stops it when
                // ABI_walk1 or ABI_run ends.
                AudioController.Play("ABI_move", transform);
                break;
            case "ABI_talk1":
            case "ABI_talk1_raise":
            case "ABI_talk1_scaryeyes":
            case "ABI_talk2":
            case "ABI_talk3":
                AudioController.Play("ABI_talk", transform);
                break;
            case "ABI_talk4":
            case "ABI_talk_suspicious":
            case "ABI_talk_suspicious2":
                AudioController.Play("ABI_ask", transform);
                break;
            case "ABI_talk5":
            case "ABI_talk5_raise":
                AudioController.Play("ABI_laugh", transform);
                break;
            case "ABI_talk6":
                AudioController.Play("ABI_depressed", transform);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs each time an animation finishes a loop or a play-through, and mostly requests the next
    /// animation in a chain.
    /// </summary>
    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        string name = state.GetCurrent(trackIndex).animation.Name;
        
        switch(name)
        {
            case "ABI_stay1":
            case "ABI_stay2":
            case "ABI_stay3":
            case "ABI_stay4":
                // Idle loops: while a tiny object is held, ABI_stay1 is forced again; otherwise
                // the character picks a random idle. The forced change is used because the next
                // idle may be the same animation.
                if (m_Cha.holdTinyObject)
                {
                    ForceChangeToState("ABI_stay1", trackIndex);
                }
                else
                {
                    string nextState = m_Cha.RandomIdleState();
                    ForceChangeToState(nextState, trackIndex);
                }
                break;
            case "ABI_jump1_1":
                // The jump take-off marks the jump as started and moves on to the character's
                // configured second jump phase.
                m_Cha.jump = true;
                m_Cha.SetFinishJumpState1(true);
                ChangeToState(m_Cha.jumpState2, trackIndex);
                break;
            case "ABI_jump2_1":
                m_Cha.jump = true;
                m_Cha.SetFinishJumpState1(true);
                ChangeToState("ABI_jump2_2", trackIndex);
                break;
            case "ABI_climbUp1_3":
                m_Cha.ClimbLadder(false);
                ChangeToState(m_Cha.idleState[0], trackIndex);
                break;
            case "ABI_climbUp2_1":
            case "ABI_climbUp2_2":
                // ABI_climbUp2_1 and ABI_climbUp2_2 leave the ladder only when the body is back on
                // rung 0. canLeaveLadder is restored whatever the floor.
                if (curFloor == 0)
                {
                    m_Cha.ClimbLadder(false);
                    ChangeToState(m_Cha.idleState[0], trackIndex);
                }
                canLeaveLadder = true;
                break;
            case "ABI_unableclimbup1_1":
                ChangeToState(m_Cha.unableWalk2, trackIndex, true);
                break;
            case "ABI_talk1":
            case "ABI_talk2":
            case "ABI_talk3":
            case "ABI_talk4":
            case "ABI_talk5":
                ChangeToState(m_Cha.idleState[0], trackIndex);
                break;
            case "ABI_switchcharacter":
                // Ends a character switch by returning control and setting the inherited
                // changeComplete flag.
                m_Cha.canControl = true;
                changeComplete = true;
                break;
            case "ABI_interactwithdd":
                m_Cha.dontChangeState = false;
                // The x offset is mirrored by FlipX. Unflipped the body moves by (0.90495,
                // 3.089925, 0); flipped it moves by (-0.90495, 3.089925, 0), in both cases up onto
                // DD's head.
                transform.position += new Vector3(0.90495f * (m_Cha.ani.Skeleton.FlipX == true ? -1 : 1), 3.089925f, 0);
                ChangeToState("ABI_stay1", trackIndex);
                var dd = SceneController.Get().GetCharacterByID(2) as DD_Character04;
                dd.SetHeadPlatform(true);
                break;
            case "ABI_interactwithdd2":
                m_Cha.dontChangeState = false;
                break;
            case "ABI_infrontofentrance":
                transform.position += new Vector3(2.2041f, 0, 0);
                ChangeToState(m_Cha.idleState[0], trackIndex);
                break;
            case "ABI_firsttimeengage1":
                ChangeToState("ABI_firsttimeengage1_stay", trackIndex, true);
                break;
            case "ABI_firsttimeengage6":
                transform.position += new Vector3(4.89f, 0, 0);
                m_Cha.ani.Skeleton.FlipX = true;
                // Switches to scared behaviour. The idle becomes ABI_stay_scared, walking becomes
                // running, and the Weight list is reset so that entry 0 holds 100 and every other
                // entry holds 0.
                m_Cha.idleState[0] = "ABI_stay_scared";
                m_Cha.walkState = "ABI_run";
                for(int i = 0, imax = m_Cha.Weight.Count; i < imax; i++)
                {
                    if(i == 0)
                    {
                        m_Cha.Weight[0] = 100;
                    }
                    else
                    {
                        m_Cha.Weight[i] = 0;
                    }
                }
                ChangeToState("ABI_stay_scared", trackIndex);
                m_Cha.follow.followDistanceMin = 0.5f;
                m_Cha.follow.followDistanceMax = 0.8f;
                m_Cha.follow.stopDistanceMin = 0.05f;
                m_Cha.follow.stopDistanceMax = 0.2f;
                // Called after the four range fields are assigned, so the follow distance is
                // worked out from the new, tighter values.
                m_Cha.follow.SetFollowDistance();
                break;
            case "ABI_walk_flee":
                m_Cha.lockRotation = false;
                transform.position += new Vector3(-10.152f, -7.844f, 0);
                ChangeToState("ABI_stay_scared", trackIndex);
                break;
            case "ABI_stay_scared":
                // Replays itself with a forced change so the scared idle keeps looping.
                ForceChangeToState("ABI_stay_scared", trackIndex);
                break;
            case "ABI_wakeup":
                // Waking up starts Jamie's gate animation (ID 20) and the door (ID 17), and queues
                // Jamie's dialogue 40057 on bone "bone3" with a talk sound.
                SceneController.Get().PlayAnimation(20, "jamie_trytoopengate_blah", false, true);
                SceneController.Get().PlayAnimation(17, "door_stay", false, true);
                DialogueMgr.Get().AddDialogue(20, 40057, false, 0, 0.0f, "bone3", false, DialogueMgr.LocationType.None, false);
                AudioController.Play("jamie_talk", SceneController.Get().GetSkeletonAnimationByID(20).transform.position, null);
                ChangeToState(m_Cha.idleState[0], trackIndex);
                break;
            case "ABI_helpjamietoopen":
                ChangeToState(m_Cha.idleState[0], trackIndex);
                m_Cha.ani.Skeleton.FlipX = true;
                break;
            case "ABI_rescuedbydd":
                ChangeToState("ABI_stay_scared_onddhead", trackIndex, true);
                // The position is moved onto DD's head before headAnchor is copied from it, so the
                // anchor matches the new spot. Reversing these steps would leave the anchor at the
                // old ground position.
                transform.position += new Vector3(0.4319f, 3.0845f, 0);
                m_Cha.isOnHead = true;
                DD_Character04 dd1 = SceneController.Get().GetCharacterByID(2) as DD_Character04;
                dd1.headAnchor.position = transform.position;
                dd1.SetHeadPlatform(true);
                dd1.flipRelative = true;
                break;
            case "ABI_rescuedbydd2":
                ChangeToState("ABI_stay_scared", trackIndex);
                break;
            case "ABI_stay_superslow":
            case "ABI_stay_superslow2":
            case "ABI_stay_superslow3":
                string randomState = m_Cha.RandomIdleState();
                ForceChangeToState(randomState, trackIndex);
                break;
            case "ABI_suspicious":
                ChangeToState("ABI_suspicious2", trackIndex);
                break;
            case "ABI_suspicious2":
                ChangeToState("ABI_stay1", trackIndex);
                break;
            case "ABI_unabletomove":
                m_Cha.dontChangeState = false;
                // ABI_unabletomove restores state and movement here and again in HandleEnd, so
                // both callbacks leave the character able to move.
                IOSMoveController.Get().CanMove(true);
                break;
            case "ABI_fallingdown3":
                // The fall animation moves the body 6.6446 on x, so the transform is shifted by
                // the same amount before the next phase starts.
                transform.position += new Vector3(6.6446f, 0, 0);
                ChangeToState("ABI_fallingdown4", trackIndex);
                m_Cha.ani.Skeleton.FlipX = true;
                break;
            case "ABI_fallingdown4":
                m_Cha.ani.Skeleton.FlipX = true;
                ChangeToState("ABI_stay_scared", trackIndex);
                break;
            case "ABI_fnl2":
                ChangeToState("ABI_fnl3", trackIndex);
                break;
            case "ABI_fnl3":
                ChangeToState("ABI_fnl4", trackIndex, true);
                break;
            case "ABI_sad":
                ChangeToState("ABI_stay10", trackIndex, true);
                break;
            case "ABI_fnl5":
                transform.position += new Vector3(1.792f, 0, 0);
                m_Cha.ani.Skeleton.FlipX = true;
                ChangeToState("ABI_stay1", trackIndex, true);
                break;
            case "ABI_fnl6":
                transform.position += new Vector3(1.9766f, 0, 0);
                ChangeToState("ABI_stay10", trackIndex, true);
                break;
            case "ABI_suckaway2_0":
                transform.position -= new Vector3(2.8274f, 0, 0);
                ChangeToState("ABI_suckaway2_1", trackIndex);
                break;
            case "ABI_ending9":
                // Unlike the other cases, this shift is applied to localPosition, so it is
                // measured in the parent's space.
                transform.localPosition += new Vector3(7.49f, 0, 0);
                ChangeToState("ABI_walk1", trackIndex, true);
                break;
            case "ABI_fnl7":
                // Only the walk animation changes here; no new state is requested.
                m_Cha.walkState = "ABI_walk4";
                break;
            case "ABI_stay7_sleepy":
                ChangeToState("ABI_stay7", trackIndex, true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs when an animation leaves its track. The handled names clean up after jumps, the
    /// unable-to-move pose and movement.
    /// </summary>
    protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
        base.HandleEnd(state, trackIndex);

        string name = state.GetCurrent(trackIndex).animation.Name;
        switch (name)
        {
            case "ABI_jump1_3":
            case "ABI_jump2_3":
                // Clears the jump preparation flag so a new jump can be started, then returns to
                // the first idle.
                m_Cha.SetPrepareJump(false);
                ChangeToState(m_Cha.idleState[0], trackIndex);
                break;
            case "ABI_unabletomove":
                m_Cha.dontChangeState = false;
                IOSMoveController.Get().CanMove(true);
                break;
            case "ABI_walk1":
            case "ABI_run":
                AudioController.Stop("ABI_move");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Branches on the name of the Spine event rather than the animation. "A_" events drive
    /// actions, "D_" events drive dialogue and "S_" events drive sounds.
    /// </summary>
    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);
        switch (e.Data.Name)
        {
            case "A_Abi_climbup":
                m_ClimbUp = true;
                m_CurTime = 0.0f;
                // The climb lasts as long as the curve's last key. For example, a last key at 0.8
                // means Update keeps moving the body until m_CurTime passes 0.8 and then snaps it
                // to the rung.
                m_Duration = climbUpCurve[climbUpCurve.length - 1].time;
                break;
            case "A_Abi_climbdown":
                m_ClimbDown = true;
                m_CurTime = 0.0f;
                m_Duration = climbDownCurve[climbDownCurve.length - 1].time;
                break;
            case "D_Abi_40001":
                DialogueMgr.Get().AddDialogue(1, 40001, false, 0, 0);
                // Besides showing dialogue 40001, this event makes this character the scene's
                // current character.
                SceneController.Get().curCharacter = m_Cha;
                AudioController.Play("ABI_talk", this.transform.position, null);
                break;
            case "D_Abi_40002":
                DialogueMgr.Get().AddDialogue(1, 40002, false, 0, 0);
                AudioController.Play("ABI_talk", this.transform.position, null);
                break;
            case "D_Abi_40003":
                DialogueMgr.Get().AddDialogue(1, 40003, false, 0, 0);
                AudioController.Play("ABI_talk", this.transform.position, null);
                SkeletonAnimation jamie = SceneController.Get().GetSkeletonAnimationByID(20);
                jamie.gameObject.SetActive(true);
                jamie.Skeleton.FlipX = true;
                // Shows Jamie (ID 20) facing flipped, starts the flying animation looping and sets
                // it following. When Jamie stops, the callback switches the follower to its
                // Animator state.
                SceneController.Get().PlayAnimation(20, "jamie_flytail", true, true, 1, 1);
                JamieFollowController follower = jamie.GetComponent<JamieFollowController>();
                follower.follow = true;
                follower.callbackWhenJamieStop = () =>
                {
                    follower.m_CurState = JamieFollowController.State.Animator;
                };
                AudioController.Play("jamie_flyto", transform.position, null);
                break;
            case "D_Abi_40004":
                DialogueMgr.Get().AddSubtitle(20, 40023);
                AudioController.Play("ABI_talk", this.transform.position, null);
                break;
            case "A_Abi_pushbuttons":
                SceneController.Get().PlayAnimation(12, "mic", false, true);
                SceneController.Get().PlayAnimation(13, "open", false, true);
                AudioController.Play("ABI_pushbutton", transform.position, null);
                break;
            case "D_Abi_40006":
                DialogueMgr.Get().AddDialogue(1, 40062, false, 0, 0);
                AudioController.Play("ABI_talk", this.transform.position, null);
                break;
            case "A_Abi_rescuejump":
                transform.position += new Vector3(0, 0, 0.11f);
                break;
            case "D_Abi_40007":
                DialogueMgr.Get().AddDialogue(1, 40086, false, 0, 0, "", true);
                AudioController.Play("ABI_talk", this.transform.position, null);
                break;
            case "D_Abi_40008":
                DialogueMgr.Get().AddDialogue(new Vector3(0.1f, 0.0f, 0.0f), 40090, false, 0, 0.0f, false);
                AudioController.Play("ABI_talk", this.transform.position, null);
                break;
            case "A_Abi_awesomepickup":
                SceneTrigger stg = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
                // Only pickup triggers 66 and 67 are handled. Their parent object is attached to
                // the "left_hand" bone by reusing an existing BoneFollower, or by adding one that
                // follows position only, with no rotation, z or flip and a zero offset.
                switch (m_Cha.pickUpItemTriggerID)
                {
                    case 66:
                    case 67:
                        Transform trans = stg.transform.parent;
                        var boneFollower = trans.GetComponent<BoneFollower>();
                        if(boneFollower)
                        {
                            boneFollower.enabled = true;
                        }
                        else
                        {
                            boneFollower = trans.gameObject.AddComponent<BoneFollower>();
                            boneFollower.boneName = "left_hand";
                            boneFollower.SkeletonRenderer = m_Cha.ani;
                            boneFollower.followBoneRotation = false;
                            boneFollower.followZPosition = false;
                            boneFollower.followFlip = false;
                            boneFollower.offset = Vector3.zero;
                        }
                        break;
                    default:
                        break;
                }
                break;
            case "A_Abi_awesomethrow":
                SceneTrigger stg1 = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
                switch (m_Cha.pickUpItemTriggerID)
                {
                    case 66:
                    case 67:
                        // The throw detaches the item from the hand and starts it as a bullet. It
                        // reads the BoneFollower and Bullet2_Controller without null checks, so an
                        // earlier "A_Abi_awesomepickup" for the same trigger is expected.
                        stg1.transform.parent.GetComponent<BoneFollower>().enabled = false;
                        stg1.transform.parent.GetComponent<Bullet2_Controller>().Init();
                        break;
                    default:
                        break;
                }
                break;
            case "D_Abi_40009":
                DialogueMgr.Get().AddDialogue(1, 40126, false, 0, 0);
                AudioController.Play("ABI_talk", this.transform.position, null);
                break;
            case "A_Abi_lift":
                SceneController.Get().PlayAnimation(14, "open", false, true);
                break;
            case "D_Abi_40010":
                DialogueMgr.Get().AddSubtitle(1, 40149);
                AudioController.Play("ABI_talk", this.transform.position, null);
                break;
            case "D_Abi_40011":
                DialogueMgr.Get().AddSubtitle(1, 40150);
                AudioController.Play("ABI_talk", this.transform.position, null);
                break;
            case "A_Abi_hugdd":
                SceneController.Get().PlayAnimation(20, "jamie_ending0", false, true);
                break;
            case "A_Abi_jamieturnaround":
                DialogueMgr.Get().AddSubtitle(1, 40155);
                AudioController.Play("ABI_talk",this.transform.position,null);
                break;
            case "A_Abi_hugjamie":
                SceneController.Get().PlayAnimation(20, "jamie_ending5", false, true);
                DialogueMgr.Get().AddSubtitle(1, 40160);
                AudioController.Play("ABI_talk", this.transform.position, null);
                break;
            case "D_Abi_40012":
                DialogueMgr.Get().AddSubtitle(1, 40161);
                AudioController.Play("ABI_talk", this.transform.position, null);
                break;
            case "A_Abi_jamiefnl":
                SceneController.Get().PlayAnimation(20, "jamie_fnl", false, true);
                break;
            case "A_Abi_jamieflyover":
                // Looks up the target point by its full scene path and moves Jamie there. The
                // lookup result is used without a null check.
                GameObject jamieposition = GameObject.Find("Scene_04/StaticObjects/Points/Part6Point15");
                JamieFollowController controller = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                controller.MoveToPosition(jamieposition.transform.position, true, true, false, false, 5.0f);
                break;
            case "S_ABI_getup":
                AudioController.Play("ABI_jump1_1", transform.position, null);
                break;
            case "S_ABI_wakedd":
                AudioController.Play("ABI_knockDD", transform.position, null);
                break;
            default:
                break;
        }
    }

    

    /// <summary>
    /// Runs the ladder motion each frame. Up and down are checked separately, and the slide is
    /// driven at a fixed speed instead of by a curve.
    /// </summary>
    void Update()
    {
        //处理ClimbUp相关
        if (m_ClimbUp)
        {
            // Moves from rung curFloor - 1 toward rung curFloor by the curve value. For example,
            // with rungs at y = 0 and y = 2 and a curve value of 0.5, the body sits at y = 1.
            transform.position = m_ClimbPointArray[curFloor - 1].position + climbUpCurve.Evaluate(m_CurTime) * (m_ClimbPointArray[curFloor].position - m_ClimbPointArray[curFloor - 1].position);
            m_CurTime += Time.deltaTime;
            if (m_CurTime > m_Duration)
            {
                // Snaps exactly onto the rung once the time runs out, because the last sampled
                // frame can stop short of or overshoot it.
                transform.position = m_ClimbPointArray[curFloor].position;
                m_ClimbUp = false;
            }
        }
        //处理ClimbDown相关
        if (m_ClimbDown)
        {
            // Mirrors the climb up, starting at rung curFloor + 1 and moving down toward rung
            // curFloor.
            transform.position = m_ClimbPointArray[curFloor + 1].position - climbDownCurve.Evaluate(m_CurTime) * (m_ClimbPointArray[curFloor + 1].position - m_ClimbPointArray[curFloor].position);
            m_CurTime += Time.deltaTime;
            if (m_CurTime > m_Duration)
            {
                transform.position = m_ClimbPointArray[curFloor].position;
                m_ClimbDown = false;
            }
        }

        if (m_ClimbDownSlide)
        {
            // Moves toward rung 0 at 3 units per second along the normalized direction; at 60
            // frames per second that is about 0.05 per frame.
            Vector3 dir = (m_ClimbPointArray[0].position - transform.position).normalized;
            transform.position += dir * Time.deltaTime * 3.0f;
            // The slide stops once the body reaches rung 0's height or drops below it. It then
            // snaps onto the rung, leaves the ladder, sets ABI_stay1 on track 0 and resets
            // curFloor to 0.
            if(transform.position.y <= m_ClimbPointArray[0].position.y)
            {
                transform.position = m_ClimbPointArray[0].position;
                m_ClimbDownSlide = false;
                m_Cha.ClimbLadder(false);
                ChangeToState("ABI_stay1", 0);
                curFloor = 0;
            }
        }
    }
}
