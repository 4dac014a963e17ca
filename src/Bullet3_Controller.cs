/*
 * Runs a physics-driven bullet. Init resets the rigidbody and collider, then pushes the bullet
 * toward the target and spins it. It ends either on a trigger with an object named "Collider",
 * which sets hit_2 and completes the current dialogue, or on dropping below the target's y. Both
 * endings play the effect and sound and fade the alarm. After that, Update passes the bullet and
 * alarm to DestroyBullet. While the bullet is live, its layer switches between "Jamie" and
 * "Default" depending on whether m_DD is outside triggerField.
 */
using UnityEngine;

/// <summary>
/// Bullet_3
/// </summary>
public class Bullet3_Controller : MonoBehaviour {
	/// <summary>
	/// 收集器控制器
	/// </summary>
	private Collector_Controller2 m_Ctrl;
	/// <summary>
	/// 子弹目标点
	/// </summary>
	private Vector3 m_TargetPos;
	/// <summary>
	/// 子弹方向
	/// </summary>
	private Vector3 m_Direction;
	/// <summary>
	/// 子弹速度
	/// </summary>
	public float m_Speed;
	/// <summary>
	/// 警报控件
	/// </summary>
	private Alarm_Controller m_Alarm;
	/// <summary>
	/// 子弹刚体组件
	/// </summary>
	private Rigidbody rigid;
	/// <summary>
	/// 开始消失
	/// </summary>
	private bool m_Disappear;
	/// <summary>
	/// 子弹碰撞器
	/// </summary>
	private Collider m_Collider;
	/// <summary>
	/// 触发范围
	/// </summary>
	private Vector2 m_TriggerField;
	/// <summary>
	/// DD的transfrom组件
	/// </summary>
	private Transform m_DD;
	/// <summary>
	/// 当前时间
	/// </summary>
	private float m_CurTime;
	void Awake ()
	{
		rigid = GetComponent<Rigidbody> ();
		m_Collider = GetComponent<Collider> ();
		// Caches character 2's transform for the layer test in Update.
		m_DD = SceneController.Get ().GetCharacterByID (2).transform;
	}

	/// <summary>
	/// 子弹初始化
	/// </summary>
	/// <param name="targetPos">目标点</param>
	/// <param name="curPos">当前点</param>
	/// <param name="speed">速度</param>
	/// <param name="ctrl">收集器控制器</param>
	/// <param name="alarm">警报控件</param>
	/// <param name="triggerField">触发范围</param>
	public void Init (Vector3 targetPos, Vector3 curPos, float speed, Collector_Controller2 ctrl, Alarm_Controller alarm, Vector2 triggerField)
	{
		m_Collider.enabled = true;
		m_TargetPos = targetPos;
		m_Direction = (targetPos - curPos).normalized;
		m_Speed = speed;
		m_Ctrl = ctrl;
		m_Alarm = alarm;
		m_TriggerField = triggerField;

		m_Disappear = false;

		// Clearing velocities keeps a reused bullet from carrying its previous motion.
		rigid.angularVelocity = Vector3.zero;
		rigid.velocity = Vector3.zero;

		// Force scales with speed: speed 5 along +x applies 500 units of force.
		rigid.AddForce (m_Direction * m_Speed * 100);
		rigid.AddTorque (Vector3.forward * 100);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.transform.name == "Collider")
		{
			m_Disappear = true;
			HitEffect ();
			m_Collider.enabled = false;
			m_Alarm.Disappear ();
			m_Ctrl.hit_2 = true;
			//打断暂停
			DialogueMgr.Get().SetCurDialogueComlete();
			AudioController.Play ("collector_attack_hit", transform.position);
		}
	}

	void Update ()
	{
		if (!m_Disappear)
		{
			if (transform.position.y < m_TargetPos.y)
			{
				m_Disappear = true;
				HitEffect ();
				m_Collider.enabled = false;
				m_Alarm.Disappear ();
				AudioController.Play ("collector_attack_hit", transform.position);
			}
		}
		if (m_Disappear)
		{
			// DestroyBullet receives both transforms each frame once m_Disappear is true.
			m_Ctrl.DestroyBullet (transform, m_Alarm.transform);
		}
		else if (m_DD.position.x < m_TriggerField.x || m_DD.position.x > m_TriggerField.y)
		{
			if (gameObject.layer != LayerMask.NameToLayer ("Jamie"))
			{
				gameObject.layer = LayerMask.NameToLayer ("Jamie");
			}
		}
		else
		{
			if (gameObject.layer != LayerMask.NameToLayer ("Default"))
			{
				gameObject.layer = LayerMask.NameToLayer ("Default");
			}
		}
	}

	/// <summary>
	/// 子弹击中效果
	/// </summary>
	private void HitEffect ()
	{
		EffectMgr.Get ().AddEffect (40011, transform.position);
	}
}
