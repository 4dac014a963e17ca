/*
 * Runs a physics bullet that ends on any collision. Hitting "deadturtle" sets hitTurtle and passes
 * the size flag; hitting either named character clone sets hitCharacter. The sound and effect are
 * chosen by target and size, and the alarm fades. Update then fades the sprite over 0.15 s before
 * handing the bullet and alarm to DestroyBullet. While the bullet is live, its layer switches on
 * m_DD's x against triggerField.
 */
using UnityEngine;

/// <summary>
/// Bullet_1
/// </summary>
public class Bullet_Controller : MonoBehaviour {
	/// <summary>
	/// 收集器控制器
	/// </summary>
	private Collector_Controller m_Ctrl;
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
	/// 子弹精灵图
	/// </summary>
	private SpriteRenderer sprite;
	/// <summary>
	/// 子弹碰撞器
	/// </summary>
	private BoxCollider m_Collider;
	/// <summary>
	/// 子弹是否为大子弹
	/// </summary>
	private bool m_BigBullet;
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
		sprite = GetComponent<SpriteRenderer> ();
		m_Collider = GetComponent<BoxCollider> ();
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
	/// <param name="big">是否大子弹</param>
	/// <param name="triggerField">触发范围</param>
	public void Init (Vector3 targetPos, Vector3 curPos, float speed, Collector_Controller ctrl, Alarm_Controller alarm, bool big, Vector2 triggerField)
	{
		// Re-enabled because a collision disables it.
		m_Collider.enabled = true;
		m_Direction = (targetPos - curPos).normalized;
		m_Speed = speed;
		m_Ctrl = ctrl;
		m_Alarm = alarm;
		m_BigBullet = big;

		m_Disappear = false;

		m_TriggerField = triggerField;

		// Restores full opacity after a previous use's fade.
		sprite.color = new Color (1f, 1f, 1f, 1f);
		rigid.angularVelocity = Vector3.zero;
		rigid.velocity = Vector3.zero;

		rigid.AddForce (m_Direction * m_Speed * 100);
		rigid.AddTorque (Vector3.forward * 100);
	}

	/// <summary>
	/// Every collision ends the bullet, whatever it hits; the names below only decide which flags,
	/// sound and effect apply.
	/// </summary>
	void OnCollisionEnter (Collision col)
	{
		//子弹碰撞
		m_Disappear = true;
		m_Collider.enabled = false;
		m_Alarm.Disappear ();
		if (col.transform.name == "deadturtle")
		{
			m_Ctrl.hitTurtle = true;
			m_Ctrl.bigBullet = m_BigBullet;
		}
		else if (col.transform.name == "DD_S04(Clone)" || col.transform.name == "ABI_S04(Clone)")
		{
			// Matches either character clone by its exact object name.
			m_Ctrl.hitCharacter = true;
		}
		if (col.transform.name == "deadturtle")
		{
			AudioController.Play ("hit_turtle", transform.position);
		}
		else
		{
			AudioController.Play ("collector_attack_hit", transform.position);
		}

		// Effect ID depends only on bullet size.
		if (m_BigBullet)
		{
			EffectMgr.Get ().AddEffect (40013, transform.position);
		}
		else
		{
			EffectMgr.Get ().AddEffect (40014, transform.position);
		}
	}

	void Update ()
	{
		if (m_Disappear)
		{
			m_CurTime += Time.deltaTime;
			// At 0.075 s the alpha is 0.5; past 0.15 s the bullet is handed off.
			sprite.color = new Color (1f, 1f, 1f, 1f - (m_CurTime / 0.15f));
			if (m_CurTime > 0.15f)
			{
				// Resetting the timer lets a reused bullet start its fade from zero.
				m_CurTime = 0f;
				m_Ctrl.DestroyBullet (transform, m_Alarm.transform);
			}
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
}
