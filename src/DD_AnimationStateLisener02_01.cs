/*
 * Drives the DD character's Spine animations with the same start and completion pattern as the ABI
 * listener, returning to the looping glide2 after each event. Starting an event turns the body
 * upright. Completing one applies a fixed offset and restores control. Starting
 * DD_walk_glide_getup also ends ABI's fail loop by playing fail3 on character 1. Completing
 * DD_walk_glide4 fades the screen and loads Scene_03.
 */
using UnityEngine;
using Spine;
using UnityEngine.SceneManagement;

public class DD_AnimationStateLisener02_01 : AnimationStateListener {

	private DD_Character02_01 m_Cha;

	void Awake() { 
		// Every handler dereferences m_Cha, so a DD_Character02_01 must sit on the same object.
		m_Cha = GetComponent<DD_Character02_01>();
	}

	protected override void HandleStart(Spine.AnimationState state, int trackIndex) {
		base.HandleStart(state, trackIndex);
		switch(state.GetCurrent(trackIndex).animation.Name){
		case "DD_walk_event02_start":
			// RotateBody locks rotation and lerps to identity over 0.2 s here and 0.1 s for
			// event04; the completion cases clear lockRotation.
			m_Cha.RotateBody(Quaternion.identity, 0.2f);
			break;
		case "DD_walk_event02_fail":
			m_Cha.RotateBody(Quaternion.identity, 0.2f);
			break;
		case "DD_walk_event04":
			m_Cha.RotateBody(Quaternion.identity, 0.1f);
			break;
		case "DD_walk_event04_fail":
			m_Cha.RotateBody(Quaternion.identity, 0.1f);
			break;
		case "DD_walk_glide_getup":
			// This releases ABI from the fail2 loop its listener entered. SetTriggerByID(15,
			// false) is called only when GetTriggerByID(15) finds a trigger.
			SceneController.Get().PlayAnimation(1, "ABI_walk_event01_fail3", false);
			if(SceneController.Get().GetTriggerByID(15) != null) {
				SceneController.Get().SetTriggerByID(15, false);
			}
			break;
		default:
			break;
		}
	}

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
		base.HandleComplete(state, trackIndex, loopCount);
		switch(state.GetCurrent(trackIndex).animation.Name){
		case "DD_walk_event02_start":
			this.ChangeToState("DD_walk_event02", 0, false);
			// Control is off during the main event02 animation and is turned back on in the next
			// case.
			m_Cha.canControl = false;
			break;
		case "DD_walk_event02":
			transform.position += new Vector3(12.1716f, -5.5217f,0);
			m_Cha.lockRotation = false;
			m_Cha.canControl = true;
			this.ChangeToState("DD_walk_event02_end", 0, false);
			break;
		case "DD_walk_event02_end":
			this.ChangeToState("DD_walk_glide2", 0, true);
			break;
		case "DD_walk_event02_fail":
			transform.position += new Vector3(9.7348f, -4.592f,0);
			// The fail path also sets an absolute z rotation of -14.63 degrees; the success path
			// keeps the upright rotation.
			transform.rotation = Quaternion.Euler(new Vector3(0,0,-14.63f));
			m_Cha.lockRotation = false;
			m_Cha.canControl = true;
			this.ChangeToState("DD_walk_glide2", 0, true);
			break;
		case "DD_walk_event03":
			this.ChangeToState("DD_walk_glide2", 0, true);
			break;
		case "DD_walk_event04":
			transform.position += new Vector3(13.6031f, -8.0513f,0);
			m_Cha.lockRotation = false;
			m_Cha.canControl = true;
			this.ChangeToState("DD_walk_event04_end", 0, false);
			break;
		case "DD_walk_event04_end":
			this.ChangeToState("DD_walk_glide2", 0, true);
			break;
		case "DD_walk_event04_fail":
			transform.position += new Vector3(10.2222f, -4.7003f,0);
			m_Cha.lockRotation = false;
			m_Cha.canControl = true;
			this.ChangeToState("DD_walk_glide2", 0, true);
			break;
		case "DD_walk_glide_getdown":
			// Glide3 loops until DD_Slip_Trigger reaches ID 26 and starts getup.
			this.ChangeToState("DD_walk_glide3", 0, true);
			break;
		case "DD_walk_glide_getup":
			// DD_Slip_Trigger turned control off at ID 26, and it comes back only when the getup
			// animation completes.
			m_Cha.canControl = true;
			this.ChangeToState("DD_walk_glide_getup2", 0, false);
			break;
		case "DD_walk_glide_getup2":
			this.ChangeToState("DD_walk_glide2", 0, true);
			break;
		case "DD_walk_glide4":
			// ChangeScene runs as the splash callback, so the scene load waits for the fade.
			Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneEnd2, false, ChangeScene);
			break;
		default:
			break;
		}
	}

	private void ChangeScene() {
		// Clear is called on the current SceneController before Scene_03 loads.
		SceneController.Get().Clear();
		SceneManager.LoadScene("Scene_03");
	}
}
