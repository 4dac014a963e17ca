/*
 * A static singleton for the slip scene. Start registers it and runs the opening fade, whose
 * callback starts both characters' animations and gives them control. It owns the quick-time
 * judgment: StartJudge opens a window with the expected direction, Update records the first arrow
 * or WASD press, and PressCorrect returns the stored result. ShowTips rotates the arrow prompt and
 * tweens it in or out.
 */
using UnityEngine;

public class Scene0201Controller : MonoBehaviour {

	public GameObject tips;
	public GameObject border;
	public GameObject shine;
	public AnimationCurve curve;

	private static Scene0201Controller m_Instance;

	private bool m_StartJudge;
	private int correctDir;
	private bool m_PressCorrect;

	void Start() { 
		// Get() returns null until this Start has run.
		m_Instance = this;
		Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneStart2, false, StartSlip);
	}

	public static Scene0201Controller Get() {
		return m_Instance;
	}

	private void StartSlip() {
		Transform trans = SceneController.Get().GetSkeletonAnimationByID(1).transform.Find("Offset/target");
		Camera.main.GetComponent<CameraController>().SetTarget(trans);
		SceneController.Get().PlayAnimation(1, "ABI_walk1_body2", true);
		SceneController.Get().PlayAnimation(1, "ABI_walk1_wheels2", true, true, 1.0f, 1);
		SceneController.Get().PlayAnimation(2, "DD_walk_glide2", true);
		SceneController.Get().GetCharacterByID(1).canControl = true;
		SceneController.Get().GetCharacterByID(2).canControl = true;
		InputController.Get().lockInput = true;
		InputController.Get().x = 1.0f;
    }

	void Update() { 
		if(m_StartJudge == true) {
			// Codes: 0 up, 1 right, 2 down, 3 left. In one frame the checks run in this order, so
			// up wins over the others.
			int result = -1;
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
				result = 0;
			} else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) {
				result = 1;
			} else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
				result = 2;
			} else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) {
				result = 3;
			}

			if(result != -1) {
				// Only the first press counts, because the window closes right away.
				m_PressCorrect = (result == correctDir);
				m_StartJudge = false;
			}
		}
    }

	public void ShowTips(bool show, int direction = -1, float extraTime = 0.0f) {
		if(show == true) {
			// The angle is 90 - direction*90: up gives 90, right 0, down -90 and left -180.
			Quaternion quat = Quaternion.Euler(0, 0, 90 - direction * 90);
			tips.transform.rotation = quat;
			border.transform.rotation = quat;
			shine.transform.rotation = quat;
		}
		if(show == true) {
			// The tip fades in over 0.5 s. The border fades from 0 over extraTime along curve
			// while shrinking from 2.5 to 1, then Shine swaps it for the shine.
			TweenAlpha ta = TweenAlpha.Begin(tips, 0.5f, 1.0f);
			ta.ignoreTimeScale = false;
			ta = TweenAlpha.Begin(border, extraTime, 1.0f);
			ta.animationCurve = curve;
			ta.from = 0.0f;
			ta.eventReceiver = gameObject;
			ta.callWhenFinished = "Shine";
			ta.ignoreTimeScale = false;
			TweenScale tscale = TweenScale.Begin(border, extraTime, new Vector3(1.0f, 1.0f, 1.0f));
			tscale.from = new Vector3(2.5f, 2.5f, 1.0f);
			tscale.ignoreTimeScale = false;
			border.SetActive(true);
		} else {
			TweenAlpha ta = TweenAlpha.Begin(tips, 0.5f, 0.0f);
			ta.ignoreTimeScale = false;
			shine.SetActive(false);
		}
	}

	private void Shine() {
		border.SetActive(false);
		shine.SetActive(true);
	}

	public void StartJudge(bool start, int direction = -1) {
		m_StartJudge = start;
		if(start == true) {
			// Cleared on open, so a window that ends without a press reads as incorrect.
			m_PressCorrect = false;
			correctDir = direction;
		}
	}

	public bool PressCorrect() {
		return m_PressCorrect;
	}
}
