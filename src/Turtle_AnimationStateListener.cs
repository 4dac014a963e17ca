/*
 * Reacts to the turtle skeleton's Spine callbacks. On completion, some animations hand off to a
 * follow-up animation. Named Spine events play sounds, a dialogue line or attached effects, and
 * the start of some animations plays a sound. Only hasScan is changed here.
 */
using Spine;
using UnityEngine;


public sealed class Turtle_AnimationStateListener : AnimationStateListener
{
    public bool startUp = false;
    public bool canFlyAway = false;
    public bool canPutDownClothes = false;
    public bool hasScan = false;
    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        // The sleep and awaken variants return to their looping idles, and "aboard_2" moves on to
        // "aboard2", which does not loop.
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "sleep_stay2":
                ChangeToState("sleep_stay", trackIndex, true);
                break;
            case "awaken":
            case "awaken_stay2":
                ChangeToState("awaken_stay", trackIndex, true);
                break;
            case "aboard0_4":
                // Records that the scan sequence played through before returning to the idle.
                hasScan = true;
                ChangeToState("awaken_stay", trackIndex, true);
                break;
            case "aboard_2":
                ChangeToState("aboard2", trackIndex, false);
                break;
        }

    }
    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);
        // Events are matched by their data name, not by the animation that is playing.
        switch (e.Data.Name)
        {
            case "S_turtle_aboard":
                AudioController.Play("travellingtent_door_open", transform.position);
                break;
            case "S_turtle_aboard2":
                AudioController.Play("travellingtent_garret_open", transform.position);
                break;
            case "S_turtle_aboard3":
                AudioController.Play("travellingtent_door_close", transform.position);
                break;
            case "S_turtle_aboard5":
                AudioController.Play("travellingtent_speedup", transform.position);
                break;
            case "D_turtle_00001":
                // Adds dialogue 30068 for ID 22 along with the "turtle_talk" sound.
                DialogueMgr.Get().AddDialogue(22, 30068);
                AudioController.Play("turtle_talk", transform.position);
                break;
            case "E_turtlestart":
                // Attaches effect 30007 to the root bone and effect 30008 to each of four named
                // bones, all on ID 22.
                EffectMgr.Get().AddEffect(30007, Vector3.zero, 22, "root");
                EffectMgr.Get().AddEffect(30008, Vector3.zero, 22, "bone29");
                EffectMgr.Get().AddEffect(30008, Vector3.zero, 22, "bone8");
                EffectMgr.Get().AddEffect(30008, Vector3.zero, 22, "bone6");
                EffectMgr.Get().AddEffect(30008, Vector3.zero, 22, "bone11");
                AudioController.Play("travellingtent_fireup", transform.position);
                break;

        }

    }
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "fly":
                // This sound is given the transform itself, while every other sound here gets the
                // position at that moment.
                AudioController.Play("travellingtent_runloop", transform);
                break;
            case "aboard0_1":
                AudioController.Play("turtle_scan", transform.position);
                break;
            case "sleep_stay2":
                AudioController.Play("travellingtent_power", transform.position);
                break;
            case "aboard_1":
                AudioController.Play("turtle_opendoor", transform.position);
                break;
        }

    }
}
