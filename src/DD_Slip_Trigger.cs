/*
 * Handles SceneTrigger contacts on the DD character's trigger collider by ID. Its event triggers
 * never open a judging window; they read PressCorrect from the shared Scene0201Controller, which
 * holds the result of the latest window opened by ABI_Slip_Trigger. Other IDs run the glide
 * getdown and getup with the curve push. ID 28 stops both characters at one fixed point and
 * schedules the closing animation one second later.
 */
using UnityEngine;
using System.Collections;

public class DD_Slip_Trigger : MonoBehaviour {

	private DD_Character02_01 m_Cha;

    void Start() {
        m_Cha = GetComponentInParent<DD_Character02_01>();
    }

	void OnTriggerEnter(Collider other) {
		SceneTrigger st = other.GetComponent<SceneTrigger>();
		if(st != null) {
			switch(st.triggerID) {
			case 4:
				m_Cha.aniStateListener.ChangeToState("DD_walk_event03", 0, false);
				st.gameObject.SetActive(false);
				break;
			case 21:
				// A true result here means the ABI player's last press matched; DD follows that
				// outcome.
				if(Scene0201Controller.Get().PressCorrect() == true) {	
					m_Cha.aniStateListener.ChangeToState("DD_walk_event02_start", 0, false);
				}
				st.gameObject.SetActive(false);
				break;
			case 22:
				if(Scene0201Controller.Get().PressCorrect() == false) {
					m_Cha.canControl = false;
					m_Cha.aniStateListener.ChangeToState("DD_walk_event02_fail", 0, false);
				}
				st.gameObject.SetActive(false);
				break;
			case 23:
				if(Scene0201Controller.Get().PressCorrect() == true) {
					m_Cha.aniStateListener.ChangeToState("DD_walk_event04", 0, false);
					m_Cha.canControl = false;
				}
				st.gameObject.SetActive(false);
				break;
			case 24:
				if(Scene0201Controller.Get().PressCorrect() == false) {
					m_Cha.canControl = false;
					m_Cha.aniStateListener.ChangeToState("DD_walk_event04_fail", 0, false);
				}
				st.gameObject.SetActive(false);
				break;
			case 25:
				if(Scene0201Controller.Get().PressCorrect() == false) {
					// The push starts only after a wrong or missing press, but getdown plays
					// either way.
					m_Cha.SpeedUp(true);
				}
				m_Cha.aniStateListener.ChangeToState("DD_walk_glide_getdown", 0, false);
				st.gameObject.SetActive(false);
				break;
			case 26:
				m_Cha.aniStateListener.ChangeToState("DD_walk_glide_getup", 0, false);
				m_Cha.canControl = false;
				// Stopping the push here pairs with getup, and control returns when the getup
				// animation completes.
				m_Cha.SpeedUp(false);
				st.gameObject.SetActive(false);
				break;
			case 27:
				m_Cha.aniStateListener.ChangeToState("DD_walk_glide_getdown", 0, false);
				m_Cha.SpeedUp(true);
				st.gameObject.SetActive(false);
				break;
			case 28:
				ABI_Character02_01 acha = (ABI_Character02_01)SceneController.Get().GetCharacterByID(1);
				// Both characters share x and y, and ABI sits 0.1 closer on z; each has its push
				// stopped, control off and rotation locked.
				acha.transform.position = new Vector3(220.0f, 40.00664f, -0.1f);
				acha.transform.rotation = Quaternion.identity;
				acha.SpeedUp(false);
				acha.canControl = false;
				acha.lockRotation = true;
				acha.aniStateListener.ChangeToState("ABI_walk_rolling2", 0, false);
				acha.aniStateListener.StopState(1);
				m_Cha.transform.position = new Vector3(220.0f, 40.00664f, 0.0f);
				m_Cha.transform.rotation = Quaternion.identity;
				m_Cha.SpeedUp(false);
				m_Cha.canControl = false;
				m_Cha.lockRotation = true;
				// The coroutine is started by name. After one second it plays DD_walk_glide4,
				// whose completion the listener uses to end the scene.
				StartCoroutine("DDAnimation");
				// Glide2 plays immediately, without looping, until the coroutine replaces it.
				m_Cha.aniStateListener.ChangeToState("DD_walk_glide2", 0, false);
				Camera.main.transform.position = new Vector3(240.7f, 20, -27f);
				st.gameObject.SetActive(false);
				break;
			default:
				break;
			}
		}
	}

	IEnumerator DDAnimation() {
		yield return new WaitForSeconds(1.0f);
		m_Cha.aniStateListener.ChangeToState("DD_walk_glide4", 0, false);
	}
}
