/*
 * Reacts to Spine animation callbacks for the DD character on the same GameObject, and runs a
 * small scripted-jump simulation. Start callbacks mostly play sounds and switch particles on or
 * off. Complete callbacks chain animations into their follow-up states and clear flags that other
 * code set. Keyframe events attach or release carried objects with BoneFollower and drive scene
 * objects through SceneController. Jump() seeds the jump and enters "DD_jump1_1"; Update moves the
 * character only while SimulationGravity(true) is in effect, and sets the flag that JumpComplete()
 * reports once the character lands.
 */
using UnityEngine;
using Spine;

public sealed class DD_AnimationStateListener09 : AnimationStateListener
{
    /// <summary>
    /// Cached in Awake from the same GameObject and dereferenced by every handler, so a
    /// DD_Character09 must sit beside this listener.
    /// </summary>
    private DD_Character09 m_Cha;

    // jump over
    private bool useGravity;
    /// <summary>
    /// Used only by the scripted jump: Jump sets y from jumpSpeed and Update lowers it by gravity
    /// each frame; nothing shown here sets x, so it keeps whatever value it already has.
    /// </summary>
    private Vector2 m_jumpVelocity;
    private Vector3 m_jumpTarget;
    private bool m_JumpStart;
    // 跳跃中失去对角色的控制
    private bool m_JumpCantControl;
    /// <summary>
    /// Jump sets this false and Update sets it true on landing; callers read it through
    /// JumpComplete.
    /// </summary>
    private bool m_JumpComplete;

    private void Awake()
    {
        m_Cha = GetComponent<DD_Character09>();
    }

    #region over write methods
    /// <summary>
    /// Runs when an animation begins on a track and switches on the name of that track's current
    /// entry, after the base class has handled the start.
    /// </summary>
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "DD_jump1_1":
            case "DD_jump1_1_body":
                // 开始起跳
                AudioController.Play("DD_jump1_1", transform.position);
                break;
            case "DD_talk_body":
                // While lockBody is true, DD_Character09.Update will not begin a jump or change
                // the body track; the DD_talk_body complete case sets it back to false.
                m_Cha.lockBody = true;
                break;
            case "DD_button_shopfirstfloor":
                AudioController.Play("DD_light_powerup", transform.position);
                break;
            case "DD_jump1_3":
            case "DD_jump1_3_body":
                AudioController.Play("DD_jump1_3", transform.position);
                // Spawns a new jumpEffect at the character's position every time a landing
                // animation starts; the instance is not parented to anything.
                GameObject go1 = GameObject.Instantiate(m_Cha.jumpEffect) as GameObject;
                go1.transform.position = m_Cha.transform.position;
                break;
            case "DD_greetings":
                AudioController.Play("DD_greetings", transform.position);
                break;
            case "DD_interactwithabi":
                AudioController.Play("DD_handup", transform.position);
                break;
            case "DD_jumpdowntoseesaw2":
                AudioController.Play("DD_jump1_3", transform.position);
                break;
            case "DD_walk_glide_jumpswitch":
                // This overload takes the character's transform rather than a position, so the
                // skiing sound is tied to the moving character.
                AudioController.Play("DD_Skiing", m_Cha.transform);
                break;
            case "DD_walk_glide2":
                // Find needs a child named ParticleSkiing, or it throws. Both DD_walk_glide_jump
                // and DD_walk_glide_jumpswitch chain into glide2, so the IsPlaying check keeps a
                // second skiing loop from stacking on one that is already playing.
                m_Cha.transform.Find("ParticleSkiing").gameObject.SetActive(true);
                if (!AudioController.IsPlaying("DD_Skiing"))
                {
                    AudioController.Play("DD_Skiing", m_Cha.transform);
                }
                break;
            case "DD_walk_glide_getdown":
                m_Cha.transform.Find("ParticleSkiing").gameObject.SetActive(false);
                m_Cha.transform.Find("ParticleStepSnow").GetComponent<ParticleSystem>().Play();
                // The looping skiing sound is stopped before the fall sound plays, so the two
                // never overlap.
                AudioController.Stop("DD_Skiing");
                AudioController.Play("DD_SkiingWrestled", m_Cha.transform);
                break;
            case "DD_walk_glide_jump":
                AudioController.Stop("DD_Skiing");
                AudioController.Play("DD_SkiingJump", m_Cha.transform);               
                break;
            case "DD_walk_glide_jump_fail":
                AudioController.Stop("DD_Skiing");
                AudioController.Play("DD_SkiingFly", m_Cha.transform);
                break;
            case "DD_snowstorm_fall":
                m_Cha.transform.Find("ParticleSkiing").gameObject.SetActive(false);
                break;
            case "DD_takeAbi":
                AudioController.Play("DD_ProtectABI", transform.position);
                break;
            case "DD_snowstorm_pickupabi":
                AudioController.Play("DD_SnowTakeABI", transform.position);
                break;
            case "DD_campfire_sitdown3":
                AudioController.Play("DD_HandsUpJamie", transform.position);
                break;
            case "DD_campfire_sitdown":
                AudioController.Play("DD_Sit", transform.position);
                break;
            case "DD_campfire_pushedup":
                AudioController.Play("DD_StandUp", transform.position);
                break;
            case "DD_campfire_pushedup_fall":
                AudioController.Play("DD_SecondDown", transform.position);
                break;
            case "DD_campfire_standup_fall":
                AudioController.Play("DD_FirstDown", transform.position);
                break;
            case "DD_run":
                // Entering DD_run switches the background music rather than playing a positional
                // sound.
                AudioController.PlayMusic("BGM_Skiing");
                break;
        }
    }

    /// <summary>
    /// Runs each time an animation finishes a pass (looping ones report loopCount). Most cases move
    /// straight into a follow-up state; the others release control flags or notify scene and UI
    /// objects.
    /// </summary>
    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "DD_stay":
                {
                    // Each finished DD_stay pass forces a freshly chosen random idle, so the idle
                    // variants rotate instead of one looping forever.
                    string nextState = m_Cha.RandomIdleState();
                    ForceChangeToState(nextState, trackIndex);
                }
                break;
            case "DD_jump1_1":
                // m_JumpCantControl is true only for jumps begun through Jump(), whose motion
                // comes from Update here; a player jump instead hands takeoff to the character
                // below. Both paths then continue into jumpState2.
                if (m_JumpCantControl)
                {
                   
                }
                else
                {
                    m_Cha.jump = true;
                    // Restores the horizontal speed the character stored in m_PrepareJumpSpeed
                    // when it zeroed velocity.x to prepare the jump.
                    m_Cha.velocity.x = m_Cha.GetPrepareJumpSpeed();
                    m_Cha.SetFinishJumpState1(true);
                }              
                ChangeToState(m_Cha.jumpState2, trackIndex);
                break;
            case "DD_jump1_1_body":
                m_Cha.jump = true;
                m_Cha.velocity.x = m_Cha.GetPrepareJumpSpeed();
                m_Cha.SetFinishJumpState1(true);
                // Split-body jumps drive two tracks: the body on the reporting track and the feet
                // explicitly on track 1.
                ChangeToState("DD_jump1_2_body", trackIndex);
                ChangeToState("DD_jump1_2_feet", 1);
                break;
            case "DD_switchcharacter":
                m_Cha.canControl = true;
                changeComplete = true;
                break;
            case "DD_jumpdownfromseesaw":   // 从跷跷板头上落下
                {
                    // Sets a fixed world x while keeping y and z, then returns to DD_stay; the
                    // revert case below uses a different fixed x.
                    transform.position = new Vector3(298.7413f, transform.position.y, transform.position.z);
                    ChangeToState("DD_stay", trackIndex);
                }
                break;
            case "DD_jumpdownfromseesaw_revert":
                {
                    transform.position = new Vector3(302.9756f, transform.position.y, transform.position.z);
                    ChangeToState("DD_stay", trackIndex);
                }
                break;
            case "DD_interactwithabi":
                // Clearing dontChangeState lets DD_Character09.Update resume choosing grounded
                // animations, because it checks this flag first.
                m_Cha.dontChangeState = false;
                break;
            case "DD_interactwithabi2":
                {
                    m_Cha.dontChangeState = false;
                    // Only the local z is reset to 0; x and y keep their current values.
                    Vector3 pos = m_Cha.transform.localPosition;
                    pos.z = 0;
                    m_Cha.transform.localPosition = pos;
                }
                break;
            case "DD_interactwithabi3":
                m_Cha.dontChangeState = false;
                // Requests an asynchronous load through LoadAsynObject with a fixed id and world
                // position.
                LoadAsynObject.Get().LoadObject(104, new Vector3(310.8f, 114.1738f, 0.03f), true);
                break;
            case "DD_trytoopenshipgate":
                {
                    // Relative move: the x offset is added to the current position each time this
                    // animation completes.
                    transform.position += new Vector3(1.283175f, 0f, 0f);
                    ChangeToState("DD_trytoopenshipgate2", trackIndex);
                }
                break;
            case "DD_trytoopenshipgate2":
                ChangeToState("DD_trytoopenshipgate_stay", trackIndex, true);
                break;
            case "DD_trytoopenshipgate_getup":
                ChangeToState("DD_stay", trackIndex);
                break;
            case "DD_walk4":
                {
                    transform.position += new Vector3(3.213f, 0f, 0f);
                    ChangeToState("DD_stay", trackIndex);
                    // Requires an Animation component holding a clip named CameraAnimation1 on the
                    // main camera; without one, GetComponent returns null and the call throws.
                    Camera.main.GetComponent<Animation>().Play("CameraAnimation1");
                }
                break;
            case "DD_talk_body":
                m_Cha.lockBody = false;
                break;
            case "DD_jumpdowntoseesaw":
                AudioController.Play("DD_jumpdownfromseesaw", transform.position);
                break;
            case "DD_walk_glide_jump":
                ChangeToState("DD_walk_glide2", trackIndex, true);
                break;
            case "DD_walk_glide_getdown":
                ChangeToState("DD_walk_glide_getup", trackIndex, true);
                // Queues a dialogue by id at an offset above the speaker, together with ABI's
                // skiing sound.
                DialogueMgr.Get().AddDialogue(new Vector3(0, 0.9f), 91012);
                AudioController.Play("ABI_SkiingOops", m_Cha.transform);
                break;
            case "DD_walk_glide_getup":
                ChangeToState("DD_walk_glide_getup2", trackIndex, true);
                break;
            case "DD_walk_glide_getup2":
                {
                    // Looks up the skiing controller by hierarchy path each time; it throws if "UI
                    // Root/UI" or its SkiingController child is missing.
                    UISkiingJumpController controller = GameObject.Find("UI Root/UI").transform.Find("SkiingController").GetComponent<UISkiingJumpController>();
                    controller.GetUp();
                }
                break;
            case "DD_campfire_sitdown":
                {
                    m_Cha.isSitByFire = true;
                }
                break;
            case "DD_walk_glide_jump_fail":
                {
                }
                break;
            case "DD_run":
                // Completions that report other loop counts leave DD_run looping. Only the
                // completion reporting loopCount 2 switches to the glide transition and queues
                // dialogue 91011.
                if (loopCount == 2)
                {
                    ChangeToState("DD_walk_glide_jumpswitch", trackIndex);
                    DialogueMgr.Get().AddDialogue(new Vector3(0, 0.9f), 91011);
                }              
                break;
            case "DD_walk_glide_jumpswitch":
                ChangeToState("DD_walk_glide2", trackIndex, true);
                break;
            case "DD_campfire_standup_fall":
            case "DD_campfire_pushedup_fall":
                // Both fall animations end on the same resting state, always on track 0 whichever
                // track reported the completion.
                ChangeToState("DD_campfire_fallstay", 0, true);
                break;
            case "DD_campfire_pushedup":
                ChangeToState("DD_campfire_pushedup_stay", 0, true);
                break;
            case "DD_takeAbi":
                UIController.Instance.changeCha.ChangeCharacterImmediately(false);
                break;
        }
    }

    /// <summary>
    /// Runs when an entry ends on a track. A finished landing (DD_jump1_3) clears the prepared
    /// jump, lets the character move again and picks a random idle.
    /// </summary>
    protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
        base.HandleEnd(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "DD_jump1_3":
                m_Cha.SetPrepareJump(false);
                m_Cha.canMoveWhenPrepareJump = true;
                string idle = m_Cha.RandomIdleState();
                ChangeToState(idle, trackIndex);
                break;
        }
    }

    /// <summary>
    /// Handles keyframe events by event name. Cases starting A_ change scene objects or parenting;
    /// cases starting S_ mostly play sounds.
    /// </summary>
    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        switch (e.Data.Name)
        {
            case "A_DD_pickup":
                {                 
                    // A second pickup event while something is already held is ignored, so the
                    // held item is not reparented again.
                    if (m_Cha.holdTinyObject) { break; }

                    // 捡起物体
                    SceneTrigger trigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
                    Transform item = trigger.transform.parent;

                    // Only ids 7102, 7201 and 7202 are handled; any other id leaves the item where
                    // it is and the hold flag unchanged.
                    switch (m_Cha.pickUpItemTriggerID)
                    {
                        case 7102:
                            // The item is reparented under tinyObject and follows bone DD_hand9,
                            // reusing an existing BoneFollower if there is one. It copies the
                            // skeleton's flip but not bone rotation or z, and its local z is
                            // pinned at 0.01.
                            item.SetParent(m_Cha.tinyObject);
                            BoneFollower follower = item.GetComponent<BoneFollower>();
                            if (!follower)
                            {
                                follower = item.gameObject.AddComponent<BoneFollower>();
                            }
                            follower.SkeletonRenderer = m_Cha.ani;
                            follower.boneName = "DD_hand9";
                            follower.followBoneRotation = false;
                            follower.followZPosition = false;
                            follower.followFlip = true;
                            follower.flipX = m_Cha.ani.Skeleton.FlipX;
                            follower.initRotation = Vector3.zero;
                            item.localPosition = new Vector3(item.localPosition.x, item.localPosition.y, 0.01f);
                            follower.enabled = true;

                            // Made kinematic so physics stops moving the item while it is carried.
                            item.GetComponent<Rigidbody>().isKinematic = true;
                            m_Cha.holdTinyObject = true;

                            // The trigger's interactive field is turned off and marked hasTaken,
                            // so it no longer offers a pickup.
                            SceneController.Get().SetInteractiveFieldByID(trigger.triggerID, false);
                            SceneController.Get().GetInteractiveFieldByID(trigger.triggerID).hasTaken = true;
                            AudioController.Play("ABI_pickup", transform.position);
                            break;
                        case 7201:
                        case 7202:
                            item.SetParent(m_Cha.tinyObject);
                            BoneFollower follower1 = item.GetComponent<BoneFollower>();
                            if (!follower1)
                            {
                                follower1 = item.gameObject.AddComponent<BoneFollower>();
                            }
                            follower1.SkeletonRenderer = m_Cha.ani;
                            follower1.boneName = "DD_hand9";
                            follower1.followBoneRotation = false;
                            follower1.followZPosition = false;
                            follower1.followFlip = true;
                            follower1.flipX = m_Cha.ani.Skeleton.FlipX;
                            follower1.initRotation = Vector3.zero;
                            item.localPosition = new Vector3(item.localPosition.x, item.localPosition.y, 0.01f);
                            follower1.enabled = true;

                            // Bridge tiles also lose gravity. Their intro field's priority is set
                            // to 4, and Picked() runs on the tile.
                            Rigidbody rBody = item.GetComponent<Rigidbody>();
                            rBody.isKinematic = true;
                            rBody.useGravity = false;
                            var tile = item.GetComponent<BridgeTile>();
                            tile.intro.GetComponent<InteractiveFieldTest>().priority = 4;
                            tile.Picked();
                            m_Cha.holdTinyObject = true;

                            SceneController.Get().SetInteractiveFieldByID(trigger.triggerID, false);
                            SceneController.Get().GetInteractiveFieldByID(trigger.triggerID).hasTaken = true;
                            AudioController.Play("ABI_pickup", transform.position);
                            break;
                    }
                }
                break;
            case "A_DD_putdown":
                {
                    // A putdown event with nothing held does nothing.
                    if (!m_Cha.holdTinyObject)
                    {
                        break;
                    }
                    SceneTrigger trigger = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
                    Transform item = trigger.transform.parent;
                }
                break;
            case "A_DD_pushbuttons":        // 订正：按按钮特效事件
                // The four triggers are tested in a fixed order, and the first one whose connected
                // object 2 exists wins. Each event therefore plays at most one button action.
                if (SceneController.Get().GetTriggerByID(4) && SceneController.Get().GetTriggerByID(4).GetConnetObjectByID(2)) // 4章商店一层开门
                {
                    SceneController.Get().PlayAnimation(9, "push");
                    AudioController.Play("DD_pushbutton", transform.position);
                }
                else if (SceneController.Get().GetTriggerByID(39) && SceneController.Get().GetTriggerByID(39).GetConnetObjectByID(2))
                {
                    SceneController.Get().PlayAnimation(18, "buttonshopfirstfloor_open");
                    AudioController.Play("DD_handle", transform.position);
                }
                else if (SceneController.Get().GetTriggerByID(37) && SceneController.Get().GetTriggerByID(37).GetConnetObjectByID(2))
                {
                    SceneController.Get().PlayAnimation(16, "happyrobothome_click");
                    AudioController.Play("abi_button", transform.position);
                }
                else if (SceneController.Get().GetTriggerByID(63) && SceneController.Get().GetTriggerByID(63).GetConnetObjectByID(2))
                {
                    SceneController.Get().PlayAnimation(19, "buttonshopfinaldoor_press");
                    SceneController.Get().PlayAnimation(20, "door_open");
                    GameObject.Find("Scene_02/Light/shop2F_light").transform.Find("Light4").gameObject.SetActive(true);
                    AudioController.Play("DD_rollinggate_button", transform.position);
                    EffectMgr.Get().AddEffect(20001, Vector3.zero); // 2层超市开门地板效果
                }
                break;
            case "A_DD_falltoseesaw":
                // Moves to skeleton 12's x and y while keeping the character's own z.
                Vector3 pos = SceneController.Get().GetSkeletonAnimationByID(12).transform.position;
                transform.position = new Vector3(pos.x, pos.y, transform.position.z);
                break;
            case "A_DD_interact":
                SceneController.Get().PlayAnimation(1, "ABI_interactwithdd");
                break;
            case "S_DD_sit":
                AudioController.Play("DD_sitdwon", transform.position);
                break;
            case "S_DD_knockdoor":
                AudioController.Play("DD_trytoopenshipgate", transform.position);
                break;
            case "S_DD_walk":
                // During DD_run the step sound is always the snow one. Otherwise a ray cast 1 unit
                // down hits only the Sound1 layer, so a character standing 0.5 above a Sound1
                // collider hears snow and one above anything else hears the normal step.
                if (m_Cha.aniStateListener.curState == "DD_run")
                {
                    AudioController.Play("DD_move_snow", m_Cha.transform);
                }
                else
                {
                    if (Physics.Raycast(transform.position, Vector3.down, 1f, LayerMask.GetMask("Sound1")))
                    {
                        AudioController.Play("DD_move_snow", m_Cha.transform);
                    }
                    else
                    {
                        AudioController.Play("DD_move", transform.position);
                    }
                }
                break;
            case "S_DD_glide_jump":
                AudioController.Play("DD_Skiing", m_Cha.transform);
                break;
            case "S_DD_walktired":
                AudioController.Play("DD_body_break", transform.position);
                break;
            case "S_DD_hitseesaw":
                AudioController.Play("DD_touchseesaw", transform.position);
                break;
            case "S_DD_seesaw":
            case "S_DD_ground":
                AudioController.Play("DD_jump1_3", transform.position);
                break;
            case "S_DD_sandjump":
                AudioController.Play("DD_surfsand", transform.position);
                break;
            case "A_DD_layerchange":
                {
                    ABI_Character09 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character09;
                    Vector3 pos3 = abi.transform.position;
                    // Only ABI's world z changes, to -0.038.
                    pos3.z = -0.038f;
                    abi.transform.position = pos3;
                }
                break;
            case "A_DD_pickupabi":
                {
                    ABI_Character09 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character09;
                    Transform item = abi.transform;
                    // ABI is carried on bone DD_hand4 with an offset of (0.7, -1.2) instead of
                    // DD_hand9.
                    item.SetParent(m_Cha.tinyObject);
                    BoneFollower follower = item.GetComponent<BoneFollower>();
                    if (!follower)
                    {
                        follower = item.gameObject.AddComponent<BoneFollower>();
                    }
                    follower.SkeletonRenderer = m_Cha.ani;
                    follower.boneName = "DD_hand4";
                    follower.followBoneRotation = false;
                    follower.followZPosition = false;
                    follower.followFlip = true;
                    follower.flipX = m_Cha.ani.Skeleton.FlipX;
                    follower.initRotation = Vector3.zero;
                    follower.offset = new Vector3(0.7f, -1.2f, 0);
                    item.localPosition = new Vector3(item.localPosition.x, item.localPosition.y, 0.05f);
                    follower.enabled = true;
                    m_Cha.holdTinyObject = true;
                    // Id 1 marks ABI as the carried object; DD_Character09.Update reads it to
                    // choose the "withabi" and snowstorm animations.
                    m_Cha.pickUpItemTriggerID = 1;
                    // 陪伴金姆
                    JamieFollowController jamieCtrl = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    BoneFollower jamieFollower = jamieCtrl.GetComponent<BoneFollower>();
                    // Shifts Jamie's existing follower offset to (0, 0.15) while ABI is carried.
                    jamieFollower.offset = new Vector3(0, 0.15f, 0);
                }
                break;
            case "A_DD_putdownabi":
                {
                    ABI_Character09 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character09;
                    // Undoes the pickup: the follower is destroyed, the hold flag cleared,
                    // rotation reset, and ABI reparented under the "Instances" object at world z
                    // -0.1.
                    Destroy(abi.GetComponent<BoneFollower>());
                    m_Cha.holdTinyObject = false;
                    abi.transform.rotation = Quaternion.Euler(Vector3.zero);
                    abi.transform.SetParent(GameObject.Find("Instances").transform);
                    Vector3 putDownPos = abi.transform.position;
                    putDownPos.z = -0.1f;
                    abi.transform.position = putDownPos;
                }
                break;
            case "A_DD_triggerjamieflybackwards":
                SceneController.Get().PlayAnimation(20, "jamie_flybackwards", false, false);
                break;
            case "A_DD_pickupjamie":
                {
                    // Jamie always gets a newly added BoneFollower on DD_hand9 with offset (0,
                    // -1); any existing one is destroyed first.
                    JamieFollowController jamieCtrl = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    BoneFollower jamieFollower = jamieCtrl.GetComponent<BoneFollower>();
                    if (jamieFollower)
                    {
                        Destroy(jamieFollower);
                    }
                    jamieCtrl.transform.SetParent(m_Cha.tinyObject);
                    jamieFollower = jamieCtrl.gameObject.AddComponent<BoneFollower>();
                    jamieFollower.SkeletonRenderer = m_Cha.ani;
                    jamieFollower.boneName = "DD_hand9";
                    jamieFollower.followBoneRotation = false;
                    jamieFollower.followZPosition = false;
                    jamieFollower.followFlip = true;
                    jamieFollower.flipX = m_Cha.ani.Skeleton.FlipX;
                    jamieFollower.initRotation = Vector3.zero;
                    jamieFollower.offset = new Vector3(0f, -1f, 0);
                    jamieFollower.enabled = true;
                    SceneController.Get().PlayAnimation(20, "jamie_flystay3", true, false);
                    // Hands Jamie over from ABI by clearing ABI's isTakeJamie and holdTinyObject
                    // flags and sending ABI to ABI_stay10.
                    ABI_Character09 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character09; 
                    abi.isTakeJamie = false;
                    abi.holdTinyObject = false;
                    SceneController.Get().PlayAnimation(1, "ABI_stay10", true);
                }
                break;
            case "A_DD_releasejamie":
                {
                    JamieFollowController jamieCtrl = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    BoneFollower jamieFollower = jamieCtrl.GetComponent<BoneFollower>();
                    if (jamieFollower)
                    {
                        Destroy(jamieFollower);
                    }
                    // Jamie goes back under "Instances". Its follow target is placed at its
                    // current position with z -0.15, and it switches to following in the Idle
                    // state.
                    jamieCtrl.transform.SetParent(GameObject.Find("Instances").transform);
                    Vector3 jamieTargetPos = jamieCtrl.transform.position;
                    jamieTargetPos.z = -0.15f;
                    jamieCtrl.JamieTarget.position = jamieTargetPos;
                    jamieCtrl.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    jamieCtrl.follow = true;
                    jamieCtrl.m_CurState = JamieFollowController.State.Idle;
                    SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>().StayOnDD(86400);
                }
                break;
            case "S_DD_snowfall":
                m_Cha.transform.Find("ParticleStepSnow").GetComponent<ParticleSystem>().Play();
                break;
        }
    }
    #endregion
    #region jump
    /// <summary>
    /// Starts a scripted jump: y speed comes from jumpSpeed and m_JumpCantControl is set, so the
    /// DD_jump1_1 complete case skips the character's own jump handoff. The motion runs only while
    /// SimulationGravity(true) is in effect.
    /// </summary>
    public void Jump()
    {
        m_jumpVelocity.y = m_Cha.jumpSpeed;
        m_JumpComplete = false;
        m_JumpCantControl = true;
        ChangeToState("DD_jump1_1", 0);
    }

    public bool JumpComplete()
    {
        return m_JumpComplete;
    }

    public void SimulationGravity(bool gravity)
    {
        useGravity = gravity;
    }

    /// <summary>
    /// Integrates the scripted jump each frame: move by the velocity, then lower y by gravity. With
    /// jumpSpeed 10, gravity 20 and a frame of 0.02, the first frame moves up 0.2 and leaves y at
    /// 9.6.
    /// </summary>
    void Update()
    {
        if (!useGravity)
        {
            return;
        }

        // move
        m_Cha.controller.Move(new Vector3(m_jumpVelocity.x, m_jumpVelocity.y, 0) * Time.deltaTime);
        // gravity
        m_jumpVelocity.y -= (m_Cha.gravity * Time.deltaTime);
        // 判断是否落地
        bool isGround = m_Cha.CheckIsGround(false);
        // 落地判断
        if (isGround && m_jumpVelocity.y < 0)
        {
            // Landing counts only while falling, so the takeoff frame still touching the ground is
            // skipped. A small downward speed (-gravity·dt, e.g. -0.4) is kept so later frames
            // keep pressing onto the ground.
            m_jumpVelocity.y = -m_Cha.gravity * Time.deltaTime;
            m_JumpComplete = true;
            m_JumpCantControl = false;
        }
    }
    #endregion
}
