/*
 * Turns SceneTrigger contacts on the ABI character's trigger collider into steps of the slip
 * scene's quick-time events, chosen by triggerID. Early IDs show the arrow tip and open a judging
 * window in Scene0201Controller. Later IDs read PressCorrect and start success or fail animations
 * on track 0 while stopping the wheels on track 1. Most of those later IDs deactivate the trigger
 * object so it acts only once.
 */
using UnityEngine;

public class ABI_Slip_Trigger : MonoBehaviour {

	private ABI_Character02_01 m_Cha;

    void Start() {
        m_Cha = GetComponentInParent<ABI_Character02_01>();
    }

	void OnTriggerEnter(Collider other) {
		SceneTrigger st = other.GetComponent<SceneTrigger>();
		if(st != null) {
			switch(st.triggerID) {
			case 1:
				// The direction codes match Scene0201Controller.Update (0 up, 2 down, 3 left), and
				// the last argument is the border tween's duration in seconds.
				Scene0201Controller.Get().ShowTips(true, 0, 2.05f);
				break;
			case 2:
				// The window closes on the first arrow or WASD press, or when a later ID calls
				// StartJudge(false).
				Scene0201Controller.Get().StartJudge(true, 0);
				break;
			case 3:
				m_Cha.aniStateListener.ChangeToState("ABI_walk_event03", 0, false);
				st.gameObject.SetActive(false);
				break;
			case 5:
				Scene0201Controller.Get().ShowTips(true, 2, 2.1f);
				break;
			case 6:
				Scene0201Controller.Get().StartJudge(true, 2);
				break;
			case 7:
				Scene0201Controller.Get().ShowTips(true, 3, 1.25f);
				break;
			case 8:
				Scene0201Controller.Get().StartJudge(true, 3);
				break;
			case 9: //drop down
				// The ABI player's result also decides whether character 2 gets its curve push,
				// after which the window and tip are closed.
				if(Scene0201Controller.Get().PressCorrect() == true) {
					DD_Character02_01 cha = (DD_Character02_01)SceneController.Get().GetCharacterByID(2);
					cha.SpeedUp(true);
				}
				Scene0201Controller.Get().StartJudge(false);
				Scene0201Controller.Get().ShowTips(false);
				break;
			case 10:
				Camera.main.GetComponent<CameraController>().followEnable = false;
				break;
			case 11:
				// ID 11 closes the window, so ID 12 reads the same stored result and runs the fail
				// branch when this one did not succeed.
				if(Scene0201Controller.Get().PressCorrect() == true) {					
					m_Cha.aniStateListener.ChangeToState("ABI_walk_event02_start", 0, false);
					m_Cha.aniStateListener.StopState(1);
				}
				st.gameObject.SetActive(false);
				Scene0201Controller.Get().StartJudge(false);
				Scene0201Controller.Get().ShowTips(false);
				break;
			case 12:
				if(Scene0201Controller.Get().PressCorrect() == false) {
					m_Cha.canControl = false;
					m_Cha.aniStateListener.ChangeToState("ABI_walk_event02_fail", 0, false);
					m_Cha.aniStateListener.StopState(1);
				}
				st.gameObject.SetActive(false);
				break;
			case 13:
				if(Scene0201Controller.Get().PressCorrect() == true) {	
					m_Cha.aniStateListener.ChangeToState("ABI_walk_event04", 0, false);
					m_Cha.aniStateListener.StopState(1);
					// Control is switched off only on success here, whereas the fail branch at ID
					// 14 switches it off itself.
					m_Cha.canControl = false;
				}
				st.gameObject.SetActive(false);
				break;
			case 14:
				if(Scene0201Controller.Get().PressCorrect() == false) {
					m_Cha.canControl = false;
					m_Cha.aniStateListener.ChangeToState("ABI_walk_event04_fail", 0, false);
					m_Cha.aniStateListener.StopState(1);
				} 
				st.gameObject.SetActive(false);
				Scene0201Controller.Get().StartJudge(false);
				Scene0201Controller.Get().ShowTips(false);
				break;
			case 15:
				if(Scene0201Controller.Get().PressCorrect() == false) {
					m_Cha.canControl = false;
					// If no key was pressed, PressCorrect stays false, because StartJudge(true)
					// resets it, so silence counts as a miss.
					m_Cha.aniStateListener.ChangeToState("ABI_walk_event01_fail", 0, false);
					m_Cha.aniStateListener.StopState(1);
				} 
				st.gameObject.SetActive(false);
				break;
			case 16:
				m_Cha.aniStateListener.ChangeToState("ABI_walk_rolling", 0, true);
				m_Cha.aniStateListener.StopState(1);
				// Bone rotation following is turned off on the Offset child while rolling, and the
				// push from velocityCurve starts at time zero.
				m_Cha.transform.Find("Offset").GetComponent<BoneFollower>().followBoneRotation = false;
				m_Cha.SpeedUp(true);
				st.gameObject.SetActive(false);
				break;
			default:
				break;
			}
		}
	}
}
