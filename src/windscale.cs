/*
 * Answers wind by playing animations on SceneController object objectID: stopAnimation on stop,
 * and on start playAnimations with swind when force is below 1, otherwise playAnimationb with
 * bwind. For example, force 0.5 picks playAnimations.
 */
using UnityEngine;

public sealed class windscale : windcontrol
{
    public int objectID;
    public float swind;
    public float bwind;
    public string stopAnimation;
    public string playAnimations;
    public string playAnimationb;
    public bool playLoop;

    protected override void stopwind()
    {
        SceneController.Get().PlayAnimation(objectID, stopAnimation, playLoop, true, 1f, 0);
    }

    protected override void startwind(float force)
    {
        if (force < 1)
        {
            SceneController.Get().PlayAnimation(objectID, playAnimations, playLoop, true, swind, 0);
        }
        else
        {
            SceneController.Get().PlayAnimation(objectID, playAnimationb, playLoop, true, bwind, 0);
        }
    }
}
