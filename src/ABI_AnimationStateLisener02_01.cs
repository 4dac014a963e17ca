/*
 * Drives the ABI character's Spine animations through the slip-scene events by reacting to
 * animation start and completion on whatever track fires. Starting an event or fail animation
 * begins a timed turn back to upright through the character's RotateBody. Completing one chains to
 * the next state, and at the end of a sequence it shifts the transform by a fixed offset and hands
 * control and rotation back. It then returns track 0 to the walk body loop and restarts the
 * looping wheels on track 1, which the slip trigger had stopped.
 */
using UnityEngine;
using Spine;

public class ABI_AnimationStateLisener02_01 : AnimationStateListener {

	private ABI_Character02_01 m_Cha;

	/// <summary>
	/// Cached once here; every handler below dereferences m_Cha, so this component must share the
	/// object with an ABI_Character02_01.
	/// </summary>
	void Awake() { 
		m_Cha = GetComponent<ABI_Character02_01>();
	}

	/// <summary>
	/// RotateBody sets lockRotation and lerps from the current rotation to identity over 0.2 s for
	/// event02 and 0.1 s for event04; lockRotation stays set until the matching completion case
	/// clears it.
	/// </summary>
	protected override void HandleStart(Spine.AnimationState state, int trackIndex) {
		base.HandleStart(state, trackIndex);
		switch(state.GetCurrent(trackIndex).animation.Name){
		case "ABI_walk_event02_start":
			m_Cha.RotateBody(Quaternion.identity, 0.2f);
			break;
		case "ABI_walk_event02_fail":
			m_Cha.RotateBody(Quaternion.identity, 0.2f);
			break;
		case "ABI_walk_event04":
			m_Cha.RotateBody(Quaternion.identity, 0.1f);
			break;
		case "ABI_walk_event04_fail":
			m_Cha.RotateBody(Quaternion.identity, 0.1f);
			break;
		default:
			break;
		}
	}

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
		base.HandleComplete(state, trackIndex, loopCount);
		switch(state.GetCurrent(trackIndex).animation.Name){
		case "ABI_walk1_body2":
			// Random.Range over ints gives 0..99, so values 0..29 (about 30%) switch to body3 and
			// the rest restart body2 through ForceChangeToState.
			if(Random.Range(0,100) < 30){
				this.ChangeToState("ABI_walk1_body3", 0, false);
			} else {
				this.ForceChangeToState("ABI_walk1_body2", 0, false);
			}
			break;
		case "ABI_walk1_body3":
			this.ChangeToState("ABI_walk1_body2", 0, false);
			break;
		case "ABI_walk_event02_start":
			// Control stays off for the whole main event02 animation and is given back when it
			// completes.
			ChangeToState("ABI_walk_event02", 0, false);
			m_Cha.canControl = false;
			break;
		case "ABI_walk_event02":
			// The fixed offset is applied once at completion, and lockRotation is cleared only
			// after RotateBody has finished its turn.
			transform.position += new Vector3(10.5627f, -4.6909f,0);
			m_Cha.lockRotation = false;
			m_Cha.canControl = true;
			ChangeToState("ABI_walk_event02_extra_end", 0, false);
			break;
		case "ABI_walk_event02_extra_end":
			this.ChangeToState("ABI_walk1_body2", 0, false);
			// Track 1 was stopped by ABI_Slip_Trigger when the event began, so the wheels loop has
			// to be set again here.
			m_Animation.state.SetAnimation(1, "ABI_walk1_wheels2", true);
			break;
		case "ABI_walk_event02_fail":
			transform.position += new Vector3(9.8138f, -4.6704f,0);
			m_Cha.lockRotation = false;
			m_Cha.canControl = true;
			this.ChangeToState("ABI_walk1_body2", 0, false);
			m_Animation.state.SetAnimation(1, "ABI_walk1_wheels2", true);
			break;
		case "ABI_walk_event03":
			this.ChangeToState("ABI_walk1_body2", 0, false);
			break;
		case "ABI_walk_event04":
			transform.position += new Vector3(14.1705f, -9.1568f,0);
			// Unlike event02, event04 also sets an absolute z rotation of -40.49 degrees instead
			// of keeping the upright one.
			transform.rotation = Quaternion.Euler(0,0,-40.49f);
			m_Cha.lockRotation = false;
			m_Cha.canControl = true;
			this.ChangeToState("ABI_walk1_body2", 0, false);
			m_Animation.state.SetAnimation(1, "ABI_walk1_wheels2", true);
			break;
		case "ABI_walk_event04_fail":
			transform.position += new Vector3(9.4381f, -4.2943f,0);
			transform.rotation = Quaternion.Euler(0,0,-11.4f);
			m_Cha.lockRotation = false;
			m_Cha.canControl = true;
			this.ChangeToState("ABI_walk1_body2", 0, false);
			m_Animation.state.SetAnimation(1, "ABI_walk1_wheels2", true);
			break;
		case "ABI_walk_event01_fail":
			// The fail2 loop has no exit here; the DD listener plays fail3 on this character when
			// DD_walk_glide_getup starts, and the fail3 case below restores control.
			this.ChangeToState("ABI_walk_event01_fail2", 0, true);
			break;
		case "ABI_walk_event01_fail3":
			m_Cha.canControl = true;
			this.ChangeToState("ABI_walk1_body2", 0, false);
			m_Animation.state.SetAnimation(1, "ABI_walk1_wheels2", true);
			break;
		default:
			break;
		}
	}
}
