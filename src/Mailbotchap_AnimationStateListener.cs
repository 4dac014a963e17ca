/*
 * After the base Start, loops mailbot_legs on track 1 as a separate layer.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using WellFired.Shared;
using DarkTonic.MasterAudio;
using Karma.Spine.Unity.Examples;

public sealed class Mailbotchap_AnimationStateListener : AnimationStateListener
{
	protected override void Start()
	{
		base.Start();
		ChangeToState("mailbot_legs", 1, true);
	}
}
