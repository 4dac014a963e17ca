/*
 * Picks the chef's idle clips at random by weight, returns to idle after talk or stay clips
 * finish, and plays sounds and a dialogue line on named starts and events.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

public sealed class Chef_AnimationStateListener : AnimationStateListener
    {
    [SpineAnimation]
    public List<string> idleState;

    public List<int> Weight;
    private List<int> m_Weight;

    public bool hasEye;

    /// <summary>
    /// Builds running totals; for example, Weight 3, 1, 2 gives 3, 4, 6. The weight list must not
    /// be longer than idleState.
    /// </summary>
    void Awake()
    {
        int tempWeight = 0;

        m_Weight = new List<int>();
        for(int i = 0, imax = Weight.Count; i < imax; ++i)
        {
            tempWeight += Weight[i];
            m_Weight.Add(tempWeight);
        }
    }

    /// <summary>
    /// The integer Random.Range excludes its maximum, so with totals 3, 4, 6 the target is 0 to 5,
    /// and a target of 3 picks idleState[1]. An empty list throws, and an all-zero total returns
    /// null.
    /// </summary>
    public string RandomIdleState()
    {
        int target = Random.Range(0, m_Weight[m_Weight.Count - 1]);

        for (int i = 0, imax = m_Weight.Count; i < imax; ++i)
        {
            if (target < m_Weight[i])
            {
                return idleState[i];
            }
        }

        return null;
    }

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);

		switch(state.GetCurrent(trackIndex).animation.Name)
	    {
		    case "chef_dunno":
            case "chef_stay":
            case "chef_stay2":
            case "chef_talk":
            case "chef_talk2":
		    case "chef_talk3":
			    // Forced rather than a plain change, presumably because the random pick can repeat
			    // the clip that just ended.
			    ForceChangeToState(RandomIdleState(), trackIndex, false);
			    break;
            // Installing the eye switches idling to the eyed loop, and the random idles are no
            // longer used after it.
            case "chef_installeye":
                ChangeToState("chef_stay_witheyes", trackIndex, true);
                hasEye = true;
                break;
            case "chef_talk_witheyes":
                ChangeToState("chef_stay_witheyes", trackIndex, true);
                break;
		    default:
			    break;
	    }
	}

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        switch(e.Data.Name)
        {
            case "S_chef_fry":
                AudioController.Play("chefrobot_frying", transform.position);
                break;
            case "S_chef_tomato":
                AudioController.Play("chefrobot_sauce", transform.position);
                break;
            case "D_chef_00001":
                DialogueMgr.Get().AddDialogue(23,20100);
                AudioController.Play("chef_talk", transform.position);
                break;
            default:
                break;
        }
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "chef_talk":
                AudioController.Play("chef_talk", transform.position);
                break;
            case "chef_talk3":
                AudioController.Play("chef_talk", transform.position);
                break;
            case "chef_talk_witheyes":
                AudioController.Play("chef_talk", transform.position);
                break;
            case "chef_dunno":
                AudioController.Play("chef_talk", transform.position);
                break;
            default:
                break;
        }
    }

    private static Dictionary<string,int> ds;
}
