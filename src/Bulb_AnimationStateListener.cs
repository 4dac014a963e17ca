/*
 * Reacts when a Spine animation starts: "on" plays a sound and a light clip, and "off" zeroes the
 * scene light's intensity.
 */
using UnityEngine;
using Spine.Unity;

public sealed class Bulb_AnimationStateListener : AnimationStateListener
    {
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        // Other animation names do nothing. The light is looked up by hierarchy path on each
        // start.
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "on":
                AudioController.Play("light_on", transform.position);
                GameObject.Find("Scene_02/Light/ad_light").GetComponent<Animation>().Play("diandengpao");
                break;
            case "off":
                GameObject.Find("Scene_02/Light/ad_light").GetComponent<Light>().intensity = 0;
                break;
        }
    }
}
