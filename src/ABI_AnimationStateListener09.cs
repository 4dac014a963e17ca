/*
 * Plays ABI's sounds and advances ABI_Character09's state in step with her Spine animations. Start
 * callbacks play the sound for the animation that began. Complete callbacks chain states (idle
 * variants re-roll, jump part one leads to part two, talks return to the first idle) and set flags
 * on the character. End callbacks close the jump and stop the walk sound. Animation events pick up
 * an item by parenting it to ABI's tinyObject and pinning it to the left hand bone, or throw it
 * back into the scene with physics. Every override calls its base first.
 */
using UnityEngine;
using Spine;

public sealed class ABI_AnimationStateListener09 : AnimationStateListener
{
    private ABI_Character09 m_Cha;

    private void Awake()
    {
        // Every handler below reads this component, so ABI_Character09 must sit on the same
        // object.
        m_Cha = GetComponent<ABI_Character09>();
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        // The name comes from the entry now current on the track that raised the callback.
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "ABI_jump1_1":
                AudioController.Play("ABI_jump1_1", transform.position, null);
                break;
            case "ABI_jump1_3":
                // A hit within half a unit below on the Sound2 layer chooses the metal landing
                // sound; no hit gives the sand sound.
                if (Physics.Raycast(transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound2")))
                {
                    AudioController.Play("ABI_jump_metal", transform.position, null);
                }
                else
                {
                    AudioController.Play("ABI_jump_sand", transform.position, null);
                }
                // The effect is spawned without a parent at ABI's position, so it does not move
                // with her afterwards.
                GameObject effectGO = Instantiate(m_Cha.jumpEffect);
                effectGO.transform.position = m_Cha.transform.position;
                break;
            case "ABI_walk1":
                // This sound follows ABI's transform and is stopped in HandleEnd when ABI_walk1
                // ends.
                AudioController.Play("ABI_move", transform);
                break;
            case "ABI_talk1":
            case "ABI_talk2":
            case "ABI_talk3":
                AudioController.Play("ABI_talk", transform);
                break;
            case "ABI_talk4":
                AudioController.Play("ABI_ask", transform);
                break;
            case "ABI_talk5":
                AudioController.Play("ABI_laugh", transform);
                break;
            case "ABI_talk6":
                AudioController.Play("ABI_depressed", transform);
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "ABI_stay1":
            case "ABI_stay2":
            case "ABI_stay3":
            case "ABI_stay4":
                // Each idle variant, on finishing, hands over to a freshly chosen random idle, so
                // idling keeps varying.
                ForceChangeToState(m_Cha.RandomIdleState(), trackIndex, false);
                break;
            case "ABI_jump1_1":
                // Part one of the jump marks the jump begun and part one finished on the
                // character, then leads into jumpState2.
                m_Cha.jump = true;
                m_Cha.SetFinishJumpState1(true);
                ChangeToState(m_Cha.jumpState2, trackIndex, false);
                break;
            case "ABI_talk1":
            case "ABI_talk2":
            case "ABI_talk3":
            case "ABI_talk4":
            case "ABI_talk5":
                // ABI_talk6 has no completion case here, so after it ABI stays in that state until
                // something else changes it.
                ChangeToState(m_Cha.idleState[0], trackIndex, false);
                break;
            case "ABI_switchcharacter":
                m_Cha.canControl = true;
                // changeComplete belongs to the base listener; it and canControl are set only when
                // the switch-character animation completes.
                changeComplete = true;
                break;
            case "ABI_gasbot_stand":
                m_Cha.isGasBotStand = true;
                break;
            case "ABI_campfire_remind":
                m_Cha.isRemindFire = true;
                break;
            case "ABI_campfire_fire":
                m_Cha.isFire = true;
                break;
        }
    }

    protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
        base.HandleEnd(state, trackIndex);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "ABI_jump1_3":
                // Ending the last jump part clears the prepared jump and returns to the first
                // idle.
                m_Cha.SetPrepareJump(false);
                ChangeToState(m_Cha.idleState[0], trackIndex, false);
                break;
            case "ABI_walk1":
                AudioController.Stop("ABI_move");
                break;
        }
    }

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);
        switch (e.Data.Name)
        {
            case "A_Abi_pickup":
                {
                    // A pickup event while something is already held is ignored.
                    if (m_Cha.holdTinyObject)
                    {
                        break;
                    }
                    // Only these trigger ids are handled; any other pickUpItemTriggerID lets the
                    // event pass with no effect.
                    switch (m_Cha.pickUpItemTriggerID)
                    {
                        case 9102:
                        case 9103:
                        case 9104:
                        case 9105:
                        case 9106:
                            {
                                SceneTrigger curTrigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
                                // The trigger sits on a child of the item, so its parent is the
                                // item moved into ABI's hand.
                                Transform tinyObject = curTrigger.transform.parent;
                                tinyObject.SetParent(m_Cha.tinyObject);
                                BoneFollower boneFollower = tinyObject.GetComponent<BoneFollower>();
                                // A follower is added only when missing, so repeated pickups don't
                                // stack them.
                                if (!boneFollower)
                                {
                                    boneFollower = tinyObject.gameObject.AddComponent<BoneFollower>();
                                }
                                boneFollower.SkeletonRenderer = m_Cha.ani;
                                boneFollower.boneName = "left_hand";
                                boneFollower.followBoneRotation = true;
                                boneFollower.followZPosition = false;
                                boneFollower.followFlip = true;
                                // Copying ABI's current facing makes the item start mirrored the
                                // same way she is.
                                boneFollower.flipX = m_Cha.ani.Skeleton.FlipX;
                                // Only z changes, to 0.01 in the hand's local space; x and y keep
                                // their values from before the reparenting.
                                tinyObject.localPosition = new Vector3(tinyObject.localPosition.x, tinyObject.localPosition.y, 0.01f);
                                boneFollower.enabled = true;

                                // Kinematic, so physics stops moving the held item; the throw
                                // turns this off again.
                                curTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
                                m_Cha.holdTinyObject = true;

                                // The item's interactive field is switched off and marked taken
                                // while held; the throw undoes both.
                                SceneController.Get().SetInteractiveFieldByID(curTrigger.triggerID, false);
                                SceneController.Get().GetInteractiveFieldByID(curTrigger.triggerID).hasTaken = true;

                                AudioController.Play("ABI_pickup", transform.position, null);
                            }
                            break;
                        case 9111:
                            {
                                // ABI takes Jamie in her arms
                                SkeletonAnimation jamieSke = SceneController.Get().GetSkeletonAnimationByID(20);
                                // The carried object is the skeleton with id 20. Its follower does
                                // not turn with the bone and is lifted 0.15 by the offset. It is
                                // placed at z 0.001, and its own listener is switched to
                                // jamie_dying_legdown on track 0.
                                jamieSke.transform.SetParent(m_Cha.tinyObject);
                                BoneFollower jamieBo = jamieSke.GetComponent<BoneFollower>();
                                if (!jamieBo)
                                {
                                    jamieBo = jamieSke.gameObject.AddComponent<BoneFollower>();
                                }
                                jamieBo.SkeletonRenderer = m_Cha.ani;
                                jamieBo.boneName = "left_hand";
                                jamieBo.followBoneRotation = false;
                                jamieBo.followZPosition = false;
                                jamieBo.followFlip = true;
                                jamieBo.flipX = m_Cha.ani.Skeleton.FlipX;
                                jamieBo.offset = new Vector3(0, 0.15f, 0f);
                                Vector3 pos = jamieSke.transform.localPosition;
                                pos.z = 0.001f;
                                jamieSke.transform.localPosition = pos;
                                jamieBo.enabled = true;
                                jamieSke.GetComponent<Jamie_AnimationStateListener09>().ChangeToState("jamie_dying_legdown", 0, true);
                                m_Cha.holdTinyObject = true;

                                // Only interactive 9111 is switched off; hasTaken is left as it
                                // was.
                                SceneController.Get().SetInteractiveFieldByID(9111, false);
                            }
                            break;
                    }
                }
                break;
            case "A_Abi_throw":
                {
                    // A throw event with empty hands is ignored.
                    if (!m_Cha.holdTinyObject)
                    {
                        break;
                    }
                    // The held item is found through the first SceneTrigger under tinyObject, not
                    // through pickUpItemTriggerID.
                    SceneTrigger curTrigger = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
                    Transform tinyObject = curTrigger.transform.parent;
                    // A held 9111 falls outside these cases, so the throw event leaves it in the
                    // hand with holdTinyObject still true.
                    switch (curTrigger.triggerID)
                    {
                        case 9102:
                        case 9103:
                        case 9104:
                        case 9105:
                        case 9106:
                            {
                                // The item goes back to the scene's item container, which is
                                // looked up by path on each throw.
                                tinyObject.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
                                BoneFollower boneFollower = tinyObject.GetComponent<BoneFollower>();
                                if (boneFollower)
                                {
                                    // Destroying the follower stops the item tracking the hand; a
                                    // later pickup adds a new one.
                                    Destroy(boneFollower);
                                }

                                Rigidbody rigid = curTrigger.GetComponentInParent<Rigidbody>();
                                rigid.isKinematic = false;
                                rigid.useGravity = true;
                                // The push is 50 along x toward ABI's facing: -50 when her
                                // skeleton is flipped, +50 otherwise. Gravity, now on, brings the
                                // item down.
                                rigid.AddForce(new Vector3(m_Cha.ani.Skeleton.FlipX ? -50 : 50, 0));

                                m_Cha.holdTinyObject = false;

                                SceneController.Get().SetInteractiveFieldByID(curTrigger.triggerID, true);
                                SceneController.Get().GetInteractiveFieldByID(curTrigger.triggerID).hasTaken = false;
                            }
                            break;
                    }
                }
                break;
        }
    }
}
