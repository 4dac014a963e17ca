/*
 * Reacts to the garbage truck's Spine animations. It ejects or swallows the garbage object held by
 * GarbageTruckController, loops the idle with an occasional random lid opening, and starts and
 * stops the truck's sounds. The suck-in event advances the scene: when trigger 31 is connected to
 * Trigger62, the controller's garbage is swapped for trigger 32's object and pickUpKey halts the
 * controller's Update.
 */
using System;
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;

public sealed class GarbageTruck_AnimationStateListener : AnimationStateListener
{
    private GarbageTruckController m_Cha;

    private void Awake()
    {
        m_Cha = GetComponent<GarbageTruckController>();
    }

    protected override void HandleEvent(AnimationState state, int trackIndex, Event e)
    {
        base.HandleEvent(state, trackIndex, e);
        switch (e.Data.Name)
        {
            case "A_rubbishcarleak":
                // Places the garbage 0.6 units to the side given by FlipX, 1.35 up and slightly
                // forward in z. It then makes the garbage dynamic and pushes it along that same
                // side's x direction with a spin, so it tumbles out of the truck.
                m_Cha.garbage.position = transform.position +
                                         new Vector3(m_Cha.m_Ani.Skeleton.FlipX ? 0.6f : -0.6f, 1.35f, -0.15f);
                m_Cha.garbage.gameObject.SetActive(true);
                // Re-enables pickup, which the controller cleared when it opened the lid.
                m_Cha.m_Cha.canPickupGarbage = true;
                var rigidbody = m_Cha.garbage.GetComponent<Rigidbody>();
                rigidbody.isKinematic = false;
                rigidbody.AddForce(new Vector3(m_Cha.m_Ani.Skeleton.FlipX ? 100 : -100, 50f, 0f));
                rigidbody.AddTorque(Vector3.forward * 100f);
                break;
            case "A_rubbishcarsuckin":
                if (SceneController.Get().GetTriggerByID(31).GetConnetObjectByName("Trigger62"))
                {
                    // The next garbage is fetched before trigger 31 is removed and the current
                    // garbage destroyed.
                    var next = SceneController.Get().GetTriggerByID(32);
                    m_Cha.pickUpKey = true;
                    SceneController.Get().RemoveTriggerByID(31);
                    Destroy(m_Cha.garbage.gameObject);
                    m_Cha.garbage = next.transform.parent;
                    SceneController.Get().SetInteractiveFieldByID(204, false);
                    SceneController.Get().SetInteractiveFieldByID(206, true);
                    UIController.Instance.settingControl.CompleteHint(4);
                    AudioController.Play("lajiche_poweroff", transform.position);
                }
                // This runs in both cases. After the swap above, it hides the newly assigned
                // garbage rather than the destroyed one.
                m_Cha.garbage.gameObject.SetActive(false);
                AudioController.Play("junkcar_open", transform.position);
                break;
        }
    }

    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "lajiche_open":
            case "lajiche_openrandom":
            case "lajiche_interact":
                // Every one-shot lid animation falls back to the idle.
                ChangeToState("litterbin_stay", 0, false);
                break;
            case "litterbin_stay":
                // Range(0, 100) returns 0..99, so each finished idle has a 20% chance to play the
                // random lid opening. Otherwise the idle replays, making every idle loop another
                // 20% roll.
                if (UnityEngine.Random.Range(0, 100) < 20)
                {
                    ChangeToState("lajiche_openrandom", 0, false);
                }
                else
                {
                    ForceChangeToState("litterbin_stay", 0, false);
                }
                break;
        }
    }

    protected override void HandleStart(AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "litterbin_walk":
                // The IsPlaying check keeps repeated starts of the walk animation from stacking
                // copies of the walk sound, and HandleEnd stops it.
                if (!AudioController.IsPlaying("junkcar_walk"))
                {
                    AudioController.Play("junkcar_walk", transform);
                }
                break;
            case "lajiche_interact":
                AudioController.Play("junkcar_talk", transform);
                break;
        }
    }

    protected override void HandleEnd(AnimationState state, int trackIndex)
    {
        base.HandleEnd(state, trackIndex);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "litterbin_walk":
                AudioController.Stop("junkcar_walk");
                break;
        }
    }
}
