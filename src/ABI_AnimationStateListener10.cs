/*
 * Reacts to the ABI character's Spine animation callbacks. When a clip starts it plays sounds,
 * shakes the camera or spawns a landing effect. When a clip completes or ends it chains into the
 * next clip and releases movement locks. Named keyframe events attach or detach held items and
 * start ladder moves, and Update then carries those moves out: curve-timed climbs between climb
 * points, a slide to point 0, and a scripted jump arc run through the character's controller. Jump
 * starts that arc, and JumpComplete reports once Update has landed it.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using System.Collections.Generic;

public sealed class ABI_AnimationStateListener10 : AnimationStateListener
{
    /// <summary>
    /// Character component on the same GameObject, fetched in Awake; every callback and Update
    /// reads or sets its flags.
    /// </summary>
    private ABI_Character10 m_Cha;
    /// <summary>
    /// Set by the A_Abi_climbup event and cleared by Update once the climb time passes m_Duration.
    /// </summary>
    private bool m_ClimbUp;

    /// <summary>
    /// Set by the A_Abi_climbdown event and cleared by Update when the descent finishes.
    /// </summary>
    [HideInInspector]
    public bool m_ClimbDown;

    /// <summary>
    /// While true, Update moves the character toward m_ClimbPointArray[0] at 3 units per second,
    /// then resets curFloor to 0 and returns to ABI_stay1.
    /// </summary>
    [HideInInspector]
    public bool m_ClimbDownSlide;

    /// <summary>
    /// Seconds elapsed in the current climb; it is reset to 0 by each climb event, and up and down
    /// climbs share it with m_Duration.
    /// </summary>
    private float m_CurTime;
    private float m_Duration;

    /// <summary>
    /// Maps ladder index 0–3 to that ladder's children in hierarchy order; a ladder that is not
    /// found or has no children gets no key.
    /// </summary>
    public Dictionary<int, List<Transform>> ladderDic;

    /// <summary>
    /// Sampled from time 0 as a fraction of the way between two climb points: 0 is the start point
    /// and 1 the end point; the last key's time sets the climb length.
    /// </summary>
    public AnimationCurve climbUpCurve;
    public AnimationCurve climbDownCurve;

    /// <summary>
    /// The climb point the character is moving to: climbing up runs from curFloor - 1 to curFloor,
    /// and climbing down from curFloor + 1 to curFloor.
    /// </summary>
    public int curFloor;
    /// <summary>
    /// The top floor is floorCount - 1; HandleComplete compares curFloor with it after each upward
    /// climb segment.
    /// </summary>
    public int floorCount;

    /// <summary>
    /// Indexed by curFloor; index 0 is where the slide stops and where curFloor is reset to 0.
    /// </summary>
    public List<Transform> m_ClimbPointArray;

    // 玩家站在梯子时，能否进行梯子外的操作
    public bool canLeaveLadder;

    // 跳跃
    private Vector3 m_jumpVelocity;
    private Vector3 m_jumpTarget;
    private bool m_JumpStart;
    /// <summary>
    /// True from Jump until Update lands the jump; while true, finishing ABI_jump1_1 leaves the
    /// character's input jump flags alone.
    /// </summary>
    private bool m_JumpCantControl;
    /// <summary>
    /// Cleared by Jump and set by Update on landing; JumpComplete returns it.
    /// </summary>
    private bool m_JumpComplete;

    void Awake()
    {
        m_Cha = GetComponent<ABI_Character10>();

        m_ClimbUp = false;
        m_ClimbDown = false;
        m_ClimbDownSlide = false;

        canLeaveLadder = true;

        curFloor = 0;
        ladderDic = new Dictionary<int, List<Transform>>();
        // Looks up objects named Ladder0 to Ladder3; if only Ladder1 exists and has 3 children,
        // ladderDic ends up with the single key 1 holding those 3 transforms.
        for (int i = 0; i < 4; i++)
        {
            GameObject ladder = GameObject.Find(string.Format("Ladder{0}", i));
            if (ladder != null)
            {
                int childCount = ladder.transform.childCount;
                if (childCount > 0)
                {
                    List<Transform> list = new List<Transform>();
                    for (int j = 0; j < childCount; j++)
                    {
                        list.Add(ladder.transform.GetChild(j));
                    }
                    ladderDic.Add(i, list);
                }
            }
        }
    }

    /// <summary>
    /// Runs the base handler first, then picks one action by the name of the clip now on the track.
    /// </summary>
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "ABI_lookaround":
            case "ABI_lookaround2":
            case "ABI_memorymachine_jumpoff":
                Camera.main.GetComponent<CameraController>().StartShake(1, 1);
                break;

            case "ABI_greetings":
                AudioController.Play("ABI_greetings", transform.position);
                break;

            case "ABI_jump1_1":
                AudioController.Play("ABI_jump1_1", transform.position);
                break;

            case "ABI_jump1_3":
                // Chooses the landing sound from what lies within 0.5 units below: Sound1 is
                // tested before Sound2, and sand is the fallback when neither is hit.
                if (Physics.Raycast(transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound1")))
                {
                    AudioController.Play("ABI_jump1_3_box", transform.position);
                }
                else if (Physics.Raycast(transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound2")))
                {
                    AudioController.Play("ABI_jump_metal", transform.position);
                }
                else
                {
                    AudioController.Play("ABI_jump_sand", transform.position);
                }
                // Restores the character's local z from ChangeZIndexItem.originalZ before placing
                // the landing effect, so the effect takes the character's position at that
                // restored depth.
                GameObject gObj = GameObject.Instantiate(m_Cha.jumpEffect);
                Vector3 localPos = m_Cha.transform.localPosition;
                localPos.z = m_Cha.GetComponent<ChangeZIndexItem>().originalZ;
                m_Cha.transform.localPosition = localPos;
                gObj.transform.position = m_Cha.transform.position;
                break;

            case "ABI_toohighwontjump":
                AudioController.Play("ABI_fear", transform.position);
                break;

            case "ABI_walk1":
                // Standing on a head counts as metal even when the Sound2 ray hits nothing; these
                // two loop names are the ones HandleEnd stops when ABI_walk1 ends.
                if (m_Cha.isOnHead || Physics.Raycast(transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound2")))
                {
                    AudioController.Play("ABI_move_metal", transform);
                }
                else
                {
                    AudioController.Play("ABI_move", transform);
                }
                break;

            case "ABI_talk1":
            case "ABI_talk1_raise":
            case "ABI_talk2":
            case "ABI_talk3":
            case "ABI_seeshadow":
                AudioController.Play("ABI_talk", transform);
                break;

            case "ABI_talk4":
                AudioController.Play("ABI_ask", transform);
                break;

            case "ABI_talk5":
            case "ABI_talk5_raise":
                AudioController.Play("ABI_laugh", transform);
                break;

            case "ABI_talk6":
                AudioController.Play("ABI_depressed", transform);
                break;

            case "ABI_interactwithdd":
                AudioController.Play("interact", transform.position);
                break;
        }
    }

    /// <summary>
    /// Runs the base handler first, then chains to a follow-up clip or clears a lock, chosen by the
    /// finished clip's name.
    /// </summary>
    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "ABI_stay1":
            case "ABI_stay2":
            case "ABI_stay3":
            case "ABI_stay4":
                // An idle clip that finishes hands over to another randomly chosen idle, so the
                // idles keep cycling.
                string state1 = m_Cha.RandomIdleState();
                ForceChangeToState(state1, trackIndex, false);
                break;

            case "ABI_jump1_1":
                // A jump started by Jump keeps its velocity in this class, so only an input-driven
                // jump sets the character's jump and first-stage flags; both kinds go on to
                // jumpState2.
                if (m_JumpCantControl)
                {
                }
                else
                {
                    m_Cha.jump = true;
                    m_Cha.SetFinishJumpState1(true);
                }
                ChangeToState(m_Cha.jumpState2, trackIndex, false);
                break;

            case "ABI_climbUp1_3":
                m_Cha.ClimbLadder(false);
                ChangeToState(m_Cha.idleState[0], trackIndex, false);
                break;

            case "ABI_climbUp2_1":
            case "ABI_climbUp2_2":
                // Only reaching floor 0 ends the climb: the ladder is released, vertical input is
                // zeroed, and the hints are completed on every interactive field, on the shared
                // field and on the jump controllers of characters 1 and 2 where they exist.
                if (curFloor == 0)
                {
                    m_Cha.ClimbLadder(false);
                    ChangeToState(m_Cha.idleState[0], trackIndex, false);
                    if (m_Cha.holdTinyObject && SceneController.Get().GetSkeletonAnimationByID(8))
                    {
                        Transform danDan = SceneController.Get().GetSkeletonAnimationByID(8).transform;
                    }
                    InputController.Get().y = 0;
                    Dictionary<int, InteractiveFieldTest> interactiveFieldDic = SceneController.Get().GetInteractiveFieldDic();
                    foreach (var item in interactiveFieldDic.Values)
                    {
                        item.CompleteHint();
                    }
                    if (InteractiveEachOtherField.Get())
                    {
                        InteractiveEachOtherField.Get().CompleteHint();
                    }
                    if (SceneController.Get().GetCharacterByID(1) && SceneController.Get().GetCharacterByID(1).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID(1).jumpCtrl.CompleteHint(1);
                    }
                    if (SceneController.Get().GetCharacterByID(2) && SceneController.Get().GetCharacterByID(2).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID(2).jumpCtrl.CompleteHint(2);
                    }
                }
                break;

            case "ABI_climbUp1_1":
            case "ABI_climbUp1_2":
                // At the top floor (floorCount - 1) the looping top idle takes over; the footstep
                // plays after every climb segment either way.
                if (curFloor == floorCount - 1)
                {
                    ChangeToState("ABI_withlightbulb_hightest_stay", trackIndex, true);
                }
                AudioController.Play("ABI_footstep", transform.position);
                break;

            case "ABI_unableclimbup1_1":
                ChangeToState(m_Cha.unableWalk2, trackIndex, true);
                break;

            case "ABI_talk1":
            case "ABI_talk2":
            case "ABI_talk3":
            case "ABI_talk4":
            case "ABI_talk5":
                ChangeToState(m_Cha.idleState[0], trackIndex, false);
                break;

            case "ABI_switchcharacter":
                m_Cha.canControl = true;
                // Both flags are set only when the switch clip completes, so control returns after
                // the clip has played through.
                changeComplete = true;
                break;

            case "ABI_jump4":
                // Moves the character 2.7942 units to the left before the idle starts.
                transform.position += new Vector3(-2.7942f, 0, 0);
                ChangeToState("ABI_stay1", trackIndex, false);
                break;

            case "ABI_interactwithdd":
                m_Cha.dontChangeState = false;
                // The horizontal step follows facing: -0.9 when the skeleton is flipped, +0.9
                // otherwise, plus 3.08 up; DD's head is then turned into a platform.
                transform.position += new Vector3(0.9f * (m_Cha.ani.Skeleton.FlipX ? -1 : 1), 3.08f, 0);
                ChangeToState("ABI_stay1", trackIndex, false);
                (SceneController.Get().GetCharacterByID(2) as DD_Character10).SetHeadPlatform(true);
                break;

            case "ABI_interactwithdd2":
                m_Cha.dontChangeState = false;
                break;

            case "ABI_interactwithdd3":
                m_Cha.dontChangeState = false;
                break;

            case "ABI_unabletomove":
                // Both blocking clips free the state lock and allow movement again once they
                // finish.
                m_Cha.dontChangeState = false;
                IOSMoveController.Get().CanMove(true);
                break;
            case "ABI_toohighwontjump":
                m_Cha.dontChangeState = false;
                IOSMoveController.Get().CanMove(true);
                break;
            case "ABI_stayup":
                ChangeToState("ABI_stay1", trackIndex, false);
                break;

            case "ABI_pushtheshipbutton2":
                ChangeToState("ABI_stay1", trackIndex, false);
                break;

            case "ABI_fallingdown8":
                Vector3 xx = m_Cha.transform.position;
                // Moves the character 4.1205688 units to the left before returning to ABI_stay1.
                xx.x -= 4.1205688f;
                m_Cha.transform.position = xx;
                ChangeToState("ABI_stay1", trackIndex, false);
                break;

            case "ABI_DDsitdown":
                ChangeToState("ABI_stay1", trackIndex, false);
                break;

            case "ABI_fly1":
                ChangeToState("ABI_fly2", trackIndex, false);
                break;

            case "ABI_jump1_3":
                ChangeToState(m_Cha.idleState[0], trackIndex, false);
                break;
        }
    }

    protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
        // Runs the base handler first; ABI_jump1_3 resets in the same way on complete and on end,
        // so either callback returns the character to idle.
        base.HandleEnd(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "ABI_jump1_3":
                m_Cha.SetPrepareJump(false);
                ChangeToState(m_Cha.idleState[0], trackIndex, false);
                break;

            case "ABI_walk1":
                // Stops both walk loops, because HandleStart may have started either one.
                AudioController.Stop("ABI_move_metal");
                AudioController.Stop("ABI_move");

                break;
        }
    }

    /// <summary>
    /// Runs the base handler first, then acts on the keyframe event's name rather than on the
    /// clip's name.
    /// </summary>
    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);
        switch (e.Data.Name)
        {
            case "A_Abi_pickup":
                // Only one item is held at a time, so a pickup event is ignored while the hands
                // are full.
                if (m_Cha.holdTinyObject)
                {
                    break;
                }
                // The item is the parent of the trigger stored in pickUpItemTriggerID; the
                // trigger's ID decides which attach branch runs.
                SceneTrigger st = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
                Transform tf = st.transform.parent;
                switch (m_Cha.pickUpItemTriggerID)
                {
                    // Reparents the item under tinyObject and makes it follow the left_hand bone,
                    // adding a BoneFollower if it has none. It is set to local z 0.01, its
                    // rigidbody is frozen and its field is marked as taken.
                    case ID.triggerID_light1:
                    case ID.triggerID_2_light:
                    case ID.triggerID_broom:
                    case ID.triggerID_brick:
                        tf.SetParent(m_Cha.tinyObject);
                        BoneFollower bf = tf.GetComponent<BoneFollower>();
                        if (!bf)
                        {
                            bf = tf.gameObject.AddComponent<BoneFollower>();
                        }
                        bf.SkeletonRenderer = m_Cha.ani;
                        bf.boneName = "left_hand";
                        bf.followBoneRotation = true;
                        bf.followZPosition = false;
                        bf.followFlip = true;
                        bf.flipX = m_Cha.ani.Skeleton.FlipX;
                        // Of this group, only the broom and the first light are raised by 0.2 from
                        // the hand.
                        if (st.triggerID == ID.triggerID_broom || st.triggerID == ID.triggerID_light1)
                        {
                            bf.offset = new Vector3(0, 0.2f, 0);
                        }
                        tf.localPosition = new Vector3(tf.localPosition.x, tf.localPosition.y, 0.01f);
                        bf.enabled = true;
                        st.GetComponentInParent<Rigidbody>().isKinematic = true;
                        m_Cha.holdTinyObject = true;
                        SceneController.Get().SetInteractiveFieldByID(st.triggerID, false);
                        SceneController.Get().GetInteractiveFieldByID(st.triggerID).hasTaken = true;
                        AudioController.Play("ABI_pickup", transform.position);
                        break;

                    case ID.triggerID_book:
                        tf.SetParent(m_Cha.tinyObject);
                        BoneFollower bf1 = tf.GetComponent<BoneFollower>();
                        if (!bf1)
                        {
                            bf1 = tf.gameObject.AddComponent<BoneFollower>();
                        }
                        bf1.SkeletonRenderer = m_Cha.ani;
                        bf1.boneName = "left_hand";
                        // The book does not follow the bone's rotation and gets no offset.
                        bf1.followBoneRotation = false;
                        bf1.followZPosition = false;
                        bf1.followFlip = true;
                        bf1.flipX = m_Cha.ani.Skeleton.FlipX;
                        tf.localPosition = new Vector3(tf.localPosition.x, tf.localPosition.y, 0.01f);
                        bf1.enabled = true;
                        st.GetComponentInParent<Rigidbody>().isKinematic = true;
                        m_Cha.holdTinyObject = true;
                        SceneController.Get().SetInteractiveFieldByID(st.triggerID, false);
                        SceneController.Get().GetInteractiveFieldByID(st.triggerID).hasTaken = true;
                        AudioController.Play("ABI_pickup", transform.position);
                        break;

                    case ID.triggerID_ddArmR:
                        tf.SetParent(m_Cha.tinyObject);
                        BoneFollower bf2 = tf.GetComponent<BoneFollower>();
                        // A still-kinematic arm at pickup enables the dialog behaviour tree, but
                        // only if that scene object exists and is active.
                        if (tf.GetComponent<Rigidbody>().isKinematic)
                        {
                            GameObject gObj = GameObject.Find("Scene/Puzzles/Puzzle-4/Behaviours/ABIPickDDPartDialog");
                            if (gObj && gObj.activeSelf)
                            {
                                gObj.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().EnableBehavior();
                            }
                        }
                        CollectorListener cl = SceneController.Get().GetSkeletonAnimationByID(ID.globalID_Collector10).GetComponent<CollectorListener>();
                        // Queues dialogue 104034 with first argument 1 only when the collector has
                        // cleaned the part and the goodbye has not happened yet.
                        if (cl.ddPartCleaned && !cl.goodbyeToDD)
                        {
                            DialogueMgr.Get().AddDialogue(1, 104034);
                        }
                        if (!bf2)
                        {
                            bf2 = tf.gameObject.AddComponent<BoneFollower>();
                        }
                        bf2.SkeletonRenderer = m_Cha.ani;
                        bf2.boneName = "left_hand";
                        bf2.followBoneRotation = false;
                        bf2.followZPosition = false;
                        bf2.followFlip = true;
                        bf2.flipX = m_Cha.ani.Skeleton.FlipX;
                        // Rotation is reset and the arm sits 0.35 above the hand, without bone
                        // rotation.
                        bf2.initRotation = Vector3.zero;
                        bf2.offset = new Vector3(0, 0.35f, 0);
                        tf.localPosition = new Vector3(tf.localPosition.x, tf.localPosition.y, 0.01f);
                        bf2.enabled = true;
                        st.GetComponentInParent<Rigidbody>().isKinematic = true;
                        m_Cha.holdTinyObject = true;
                        SceneController.Get().SetInteractiveFieldByID(st.triggerID, false);
                        SceneController.Get().GetInteractiveFieldByID(st.triggerID).hasTaken = true;
                        AudioController.Play("ABI_pickup", transform.position);
                        break;
                }
                break;

            case "A_Abi_throw":
                // A throw does nothing when nothing is held; the held item is found as the
                // SceneTrigger under tinyObject.
                if (!m_Cha.holdTinyObject)
                {
                    break;
                }
                SceneTrigger st1 = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
                Transform tf3 = st1.transform.parent;
                switch (st1.triggerID)
                {
                    case ID.triggerID_light1:
                    case ID.triggerID_book:
                    case ID.triggerID_broom:
                    case ID.triggerID_2_light:
                    case ID.triggerID_brick:
                        // Moves the item under Items and removes its bone follower. Physics with
                        // gravity comes back on, and a push of 50 is applied along the facing (-50
                        // when flipped); its field then opens again.
                        tf3.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
                        Vector3 v = tf3.localPosition;
                        BoneFollower bf = tf3.GetComponent<BoneFollower>();
                        if (bf)
                        {
                            Destroy(bf);
                        }
                        Rigidbody rd = st1.GetComponentInParent<Rigidbody>();
                        rd.isKinematic = false;
                        rd.useGravity = true;
                        rd.AddForce((new Vector3(m_Cha.ani.Skeleton.FlipX ? -50f : 50f, 0, 0)));
                        m_Cha.holdTinyObject = false;
                        SceneController.Get().SetInteractiveFieldByID(st1.triggerID, true);
                        SceneController.Get().GetInteractiveFieldByID(st1.triggerID).hasTaken = false;
                        // For trigger 10214 the garbage object stops following and is switched to
                        // sucking items.
                        if (st1.triggerID == 10214)
                        {
                            GarbageListener garbageListener = SceneController.Get().GetSkeletonAnimationByID(ID.globalID_garbage).GetComponent<GarbageListener>();
                            garbageListener.SetFollowTarget(null);
                            garbageListener.suckItem = true;
                        }
                        break;
                }
                break;

            case "A_Abi_putdown":
                if (!m_Cha.holdTinyObject)
                {
                    break;
                }
                SceneTrigger st2 = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
                Transform tf1 = st2.transform.parent;
                // Only the arm can be put down; it is released like a thrown item but with no
                // push, so it simply drops.
                switch (st2.triggerID)
                {
                    case ID.triggerID_ddArmR:
                        tf1.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
                        Vector3 v = tf1.localPosition;
                        BoneFollower bf = tf1.GetComponent<BoneFollower>();
                        if (bf)
                        {
                            Destroy(bf);
                        }
                        Rigidbody rd = st2.GetComponentInParent<Rigidbody>();
                        rd.isKinematic = false;
                        rd.useGravity = true;
                        m_Cha.holdTinyObject = false;
                        SceneController.Get().SetInteractiveFieldByID(st2.triggerID, true);
                        SceneController.Get().GetInteractiveFieldByID(st2.triggerID).hasTaken = false;
                        break;
                }
                break;

            case "A_Abi_climbup":
                m_ClimbUp = true;
                m_CurTime = 0;
                // The climb lasts as long as the curve's last key; for a last key at 0.8, Update
                // interpolates for about 0.8 s and then snaps to the point.
                m_Duration = climbUpCurve[climbUpCurve.length - 1].time;
                break;

            case "A_Abi_climbdown":
                m_ClimbDown = true;
                m_CurTime = 0;
                m_Duration = climbDownCurve[climbDownCurve.length - 1].time;
                break;

            case "A_Abi_pushbuttons":
                // The first light is destroyed and removed from the throw UI when it is held
                // during a button press; the button sound plays either way.
                if (m_Cha.holdTinyObject && m_Cha.pickUpItemTriggerID == ID.triggerID_light1)
                {
                    m_Cha.holdTinyObject = false;
                    Destroy(m_Cha.tinyObject.GetChild(0).gameObject);
                    UIController.Instance.throwCtrl.ABIPickUp = false;
                    UIController.Instance.throwCtrl.Remove();
                }
                AudioController.Play("abi_button", transform.position);
                break;

            case "S_Abi_climbdown1":
                AudioController.Play("ABI_footstep", transform.position);
                break;

            case "S_Abi_happy":
                AudioController.Play("ABI_laugh", transform.position);
                break;

            case "A_Abi_hide":
                GameObject.Find("ABI_S06(Clone)").SetActive(false);
                break;
        }
    }

    void Update()
    {
        if (m_ClimbUp)
        {
            // Position = start + curve(t) * (end - start). Going from floor 1 at y 0 to floor 2 at
            // y 4 with curve(t) = 0.5 gives y = 2. curFloor must be at least 1 here.
            transform.position = m_ClimbPointArray[curFloor - 1].position + climbUpCurve.Evaluate(m_CurTime) * (m_ClimbPointArray[curFloor].position - m_ClimbPointArray[curFloor - 1].position);
            m_CurTime += Time.deltaTime;
            // Past the last key time, the character is snapped exactly onto the destination point,
            // so the last frame's sample does not leave it short.
            if (m_CurTime > m_Duration)
            {
                transform.position = m_ClimbPointArray[curFloor].position;
                m_ClimbUp = false;
            }
        }
        if (m_ClimbDown)
        {
            // The reverse of the climb up: curve 0 is at the upper point curFloor + 1 and curve 1
            // at curFloor.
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
            // The direction is recomputed every frame toward point 0, and the slide ends once the
            // height is at or below that point, snapping onto it.
            Vector3 dir = (m_ClimbPointArray[0].position - transform.position).normalized;
            transform.position += (dir * Time.deltaTime * 3);
            if (transform.position.y <= m_ClimbPointArray[0].position.y)
            {
                transform.position = m_ClimbPointArray[0].position;
                m_ClimbDownSlide = false;
                m_Cha.ClimbLadder(false);
                // Track 0 returns to ABI_stay1 and the floor count starts again from the bottom.
                ChangeToState("ABI_stay1", 0, false);
                curFloor = 0;
                if (m_Cha.holdTinyObject)
                {
                    Transform danDan = SceneController.Get().GetSkeletonAnimationByID(8).transform;
                }
            }
        }
        if (m_jumpVelocity != Vector3.zero)
        {
            // A simple ballistic step: move by velocity * dt, then take gravity * dt off y; z is
            // dropped from the move.
            m_Cha.controller.Move(new Vector3(m_jumpVelocity.x, m_jumpVelocity.y, 0) * Time.deltaTime);
            m_jumpVelocity.y -= m_Cha.gravity * Time.deltaTime;
            bool grounded = m_Cha.isGrounded;
            // Landing needs grounded and falling, so being grounded at takeoff does not end the
            // jump. With y = 5 and gravity 10, about 0.5 s must pass before a landing can count.
            if (grounded && m_jumpVelocity.y < 0)
            {
                m_jumpVelocity = Vector3.zero;
                m_JumpComplete = true;
                m_JumpCantControl = false;
                m_Cha.specialState = false;
            }
        }
    }

    public void Jump(Vector3 velocity)
    {
        // Marks the character as special while it has a follow target; the flag is cleared when
        // Update lands the jump.
        if (m_Cha.follow.GetTarget())
        {
            m_Cha.specialState = true;
        }
        m_jumpVelocity = velocity;
        m_JumpComplete = false;
        m_JumpCantControl = true;
        // A zero velocity starts the clip, but Update never runs the arc for it, so JumpComplete
        // stays false.
        ChangeToState("ABI_jump1_1", 0, false);
    }

    public bool JumpComplete()
    {
        // False before any jump and from each Jump call until Update detects the landing.
        return m_JumpComplete;
    }
}
