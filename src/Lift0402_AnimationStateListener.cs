/*
 * Controls an elevator ride using Spine callbacks and legacy Animation clips. When the up clip
 * starts, the lift plays LiftAni01 and reparents characters 1, 2 and 5, plus Jamie unless
 * onDDHead, onto itself so they move with it. The camera is also set to follow vertically. The
 * A_elevator_fall event plays LiftAni02 and undoes those camera settings. The public methods
 * trigger the crash, Jamie's fall and fly-off, and a completion flag. Update repeats a shake, an
 * effect and a rock sound every ten seconds while startShake is set.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using WellFired.Shared;
using DarkTonic.MasterAudio;
using Karma.Spine.Unity.Examples;

public sealed class Lift0402_AnimationStateListener : AnimationStateListener
{
	public bool completeAni;

	public bool startShake;

	/// <summary>
	/// Starts at 10, so the first shake fires on the first frame with startShake set, as soon as
	/// any positive deltaTime pushes the timer past 10.
	/// </summary>
	private float m_CurTime = 10f;

	protected override void HandleStart(Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart(state, trackIndex);

		string animationName = state.GetCurrent(trackIndex).animation.Name;
		if (animationName == "up")
		{
			GetComponent<Animation>().Play("LiftAni01");
			SceneController.Get().PlayAnimation(5, "collector_hitelevator_stay", false, true, 1f, 0);
			SceneController.Get().GetSkeletonAnimationByID(1).transform.SetParent(transform);
			SceneController.Get().GetSkeletonAnimationByID(2).transform.SetParent(transform);
			SceneController.Get().GetSkeletonAnimationByID(5).transform.SetParent(transform);
			// The collector (5) is also snapped to the lift's origin.
			SceneController.Get().GetSkeletonAnimationByID(5).transform.localPosition = Vector3.zero;
			// Jamie (20) is reparented only when onDDHead is false.
			if (!SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>().onDDHead)
			{
				SceneController.Get().GetSkeletonAnimationByID(20).transform.SetParent(transform);
			}
			CameraController component = Camera.main.GetComponent<CameraController>();
			// Smaller damping, a 2-unit vertical offset and Y following keep the camera on the
			// rising lift.
			component.damping = 0.3f;
			component.offsetY = 2f;
			component.followY = true;
			AudioController.Play("elevator_start", transform);
			AudioController.Play("elevator_loop", transform);
		}
	}

	protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		base.HandleEvent(state, trackIndex, e);

		string eventName = e.Data.Name;
		if (eventName == "A_elevator_fall")
		{
			GetComponent<Animation>().Play("LiftAni02");
			CameraController component = Camera.main.GetComponent<CameraController>();
			// Reverses the up-phase settings and also turns camera following off.
			component.followEnable = false;
			component.damping = 0.8f;
			component.offsetY = 0f;
			component.followY = false;
			AudioController.Play("elevator_broken_falldown", transform);
		}
	}

	public void HitLift()
	{
		// Rotation is locked on characters 1 and 2 before the clash, hit and fall clips start
		// together on objects 28, 5, 1 and 2.
		SceneController.Get().GetCharacterByID(1).lockRotation = true;
		SceneController.Get().GetCharacterByID(2).lockRotation = true;
		SceneController.Get().PlayAnimation(28, "clash", false, true, 1f, 0);
		SceneController.Get().PlayAnimation(5, "collector_hitelevator", false, true, 1f, 0);
		SceneController.Get().PlayAnimation(1, "ABI_liftfalldown", false, true, 1f, 0);
		SceneController.Get().PlayAnimation(2, "DD_liftfalldown", false, true, 1f, 0);
		AudioController.Stop("elevator_loop");
		AudioController.Play("elevator_crash", transform);
		DialogueMgr.Get().AddDialogue(20, 40174, false, 0, 0f, string.Empty, false, DialogueMgr.LocationType.None, false);
	}

	public void PlayJamieAni()
	{
		JamieFollowController component = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
		component.m_CurState = JamieFollowController.State.Animator;
		// Detaches Jamie to the Instances root and resets world rotation to identity, so the fall
		// clip plays upright and not tilted with the lift.
		component.transform.SetParent(GameObject.Find("Instances").transform);
		component.transform.rotation = Quaternion.identity;
		SceneController.Get().PlayAnimation(20, "jamie_liftfalldown", false, true, 1f, 0);
	}

	public void JamieFlyOff()
	{
		// Sends Jamie to a fixed world point, passing 5f and the listed flags to MoveToPosition.
		SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>().MoveToPosition(new Vector3(53f, -62f, -0.14f), true, false, false, false, 5f, false, false);
	}

	public void CompleteAni()
	{
		// Only sets the public flag; nothing in this class reads it.
		completeAni = true;
	}

	private void Update()
	{
		if (startShake)
		{
			m_CurTime += Time.deltaTime;
			if (m_CurTime > 10f)
			{
				Camera.main.GetComponent<CameraController>().StartShake(1f, 1f);
				EffectMgr.Get().AddEffect(40010, Vector3.zero);
				AudioController.Play("cave_rock_debris", transform.position);
				m_CurTime = 0f;
			}
		}
	}
}
