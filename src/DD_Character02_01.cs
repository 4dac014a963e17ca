/*
 * Extends Character with two timed effects that Update advances each frame after base.Update: a
 * horizontal push whose speed is velocityCurve sampled at the elapsed time, and a rotation lerp
 * toward a target. SpeedUp and RotateBody start them. Unlike the ABI version, ground checks use
 * the Floor and Platform2 layers.
 */
using UnityEngine;

public class DD_Character02_01 : Character {

	public AnimationCurve velocityCurve;

	private bool m_SpeedUp;
	private float m_CurSpeedUpTime;
	private float m_SpeedUpDuration;

	private bool m_StartRotate;
	private float m_CurRotateTime;
	private float m_RotateDuration;
	private Quaternion m_FromRotate;
	private Quaternion m_TargetRotate;

	protected override void Awake() {
		base.Awake();
		mask = LayerMask.GetMask("Floor", "Platform2");
		// The push runs until the last key's time, so velocityCurve must have at least one key.
		m_SpeedUpDuration = velocityCurve.keys[velocityCurve.length - 1].time;
	}
	
	protected override void Update() {
		base.Update();
		
		if(m_SpeedUp == true) {
			// The curve gives x speed per second; a value of 10 with deltaTime 0.016 moves the
			// controller 0.16 units.
			controller.Move(new Vector3(velocityCurve.Evaluate(m_CurSpeedUpTime), 0.0f, 0.0f) * Time.deltaTime);
			m_CurSpeedUpTime += Time.deltaTime;
			
			if(m_CurSpeedUpTime > m_SpeedUpDuration) {
				m_SpeedUp = false;
			}
		}

		lastGrounded = isGrounded;
		lastVelocityY = controller.velocity.y;
		
		if(m_StartRotate == true) {
			m_CurRotateTime += Time.deltaTime;
			if(m_CurRotateTime >= m_RotateDuration) {
				transform.rotation = m_TargetRotate;
				m_StartRotate = false;
			} else {
				// The factor is elapsed over duration; 0.05 s into a 0.1 s turn is halfway.
				transform.rotation = Quaternion.Lerp(m_FromRotate, m_TargetRotate, m_CurRotateTime / m_RotateDuration); 
			}
		}
	}

	public void SpeedUp(bool start) {
		// SpeedUp(false) halts the push, and both calls reset the curve clock to zero.
		m_SpeedUp = start;
		m_CurSpeedUpTime = 0.0f;
	}

	public void RotateBody(Quaternion to, float time) {
		lockRotation = true;
		m_StartRotate = true;
		m_CurRotateTime = 0.0f;
		m_RotateDuration = time;
		m_FromRotate = transform.rotation;
		m_TargetRotate = to;
	}
}
