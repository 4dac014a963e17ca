/*
 * Runs a waiter robot's idle behaviour. Enabling it resets a fixed start position facing left and
 * schedules NextAnimation every two seconds to pick stay, walk or special at random. While walking
 * and not chatting, Update moves it between the borders and turns it at each end. m_Start becomes
 * true only when waiter_walk first starts, so no picks or moves happen before something else plays
 * that walk.
 */
using UnityEngine;
using Spine;
public sealed class Waiter_AnimationStateListener : AnimationStateListener {

	public float speed;
	public float leftBorder;
	public float rightBorder;
	public bool chat;

	private bool m_Start = false;
	private SkeletonAnimation m_Ani;

	void Awake() {
		m_Start = false;
		// m_Ani is null when no SkeletonAnimation is present; OnEnable checks for it but Update
		// does not.
		m_Ani = GetComponent<SkeletonAnimation>(); }

	void OnEnable() {
		transform.position = new Vector3(207.99f, 96.09f, -0.05f);
		if(m_Ani != null && m_Ani.Skeleton != null) {
			m_Ani.Skeleton.FlipX = true;
		}
		speed = -1.0f;
		// The first pick comes at once and later ones every 2 s; OnDisable's CancelInvoke keeps
		// re-enabling from stacking repeats.
		InvokeRepeating("NextAnimation", 0.0f, 2.0f);
	}

	void OnDisable() {
		CancelInvoke();
		m_Start = false;
	}

	void Update() {
		// move
		if(m_Start == true && chat == false && curState == "waiter_walk") {
			// move
			transform.position += new Vector3(speed, 0, 0) * Time.deltaTime;
			// Negative speed means moving left, which shows the flipped skeleton.
			m_Ani.Skeleton.FlipX = speed < 0.0f;

			// change direction
			if(transform.position.x < leftBorder) {
				transform.position = new Vector3(leftBorder, 96.09f, -0.05f);
				// The position is clamped to the border before reversing; for example, speed -1
				// past leftBorder becomes +1 from exactly leftBorder.
				speed = -speed;
			} else if(transform.position.x > rightBorder) {
				transform.position = new Vector3(rightBorder, 96.09f, -0.05f);
				speed = -speed;
			}
		}
	}

	void NextAnimation() {
		if(m_Start == true && chat == false) {
			int r = Random.Range(0, 100);
			// With r in 0..99, 0-69 gives stay (70%), 70-89 walk (20%) and 90-99 special (10%).
			if(r < 70) {
				this.ForceChangeToState("waiter_stay", 0, true);
			} else if(r < 90) {
				this.ForceChangeToState("waiter_walk", 0, true);
			} else {
				this.ForceChangeToState("waiter_special", 0, false);
			}
		}
	}

	protected override void HandleStart(Spine.AnimationState state, int trackIndex) {
		base.HandleStart(state, trackIndex);
		switch(state.GetCurrent(trackIndex).animation.Name){
		case "waiter_walk":
			m_Start = true;
			// The walk sound is started only when it is not already playing, since a walk can be
			// re-picked while one is running.
			if(AudioController.IsPlaying("waiterrobot_walk") == false) {
				AudioController.Play("waiterrobot_walk", this.transform);
			}
			break;
		case "waiter_special":
			AudioController.Play("waiterrobot_dish", this.transform.position);
			break;
		case "waiter_talk":
		case "waiter_talk2":
		case "waiter_talk3":
		case "waiter_talk4":
		case "waiter_talk_dunno":
			AudioController.Play("waiter_talk", this.transform.position);
			break;
		default:
			break;
		}
	}

	protected override void HandleEnd(Spine.AnimationState state, int trackIndex) {
		base.HandleEnd(state, trackIndex);
		switch(state.GetCurrent(trackIndex).animation.Name){
		case "waiter_walk":
			// The walk sound stops when the walk entry ends on its track.
			AudioController.Stop("waiterrobot_walk");
			break;
		default:
			break;
		}
	}

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
		base.HandleComplete(state, trackIndex, loopCount);
		switch(state.GetCurrent(trackIndex).animation.Name){
		case "waiter_special":
			// The one-shot special returns to the looping stay.
			this.ChangeToState("waiter_stay", 0, true);
			break;
		default:
			break;
		}
	}
}
