/*
 * Draws a widening, fading alarm sprite. Init picks width, alpha and timing for a period and
 * starts fully transparent. Update then raises alpha and width with elapsed time, each up to a
 * cap. Disappear captures the current alpha, which Update fades out over m_DisappearDuration.
 */
using UnityEngine;

public class Alarm_Controller : MonoBehaviour {

	/// <summary>
	/// 警报绘制底图
	/// </summary>
	private SpriteRenderer m_Sprite;
	/// <summary>
	/// 警报控件当前时间
	/// </summary>
	private float m_CurTime;
	/// <summary>
	/// 开始消失
	/// </summary>
	private bool m_Disappear;
	private float m_DisappearAlpha;
	private int m_Period;
	private float m_InitWidth;		//初始宽度
	private float m_BroadenDuration;	//变宽持续时间, 之后会停留, 直到周期结束
	private float m_MaxWidth;		//最大宽度
	private float m_MaxAlpha;		//最大透明度
	private float m_AppearDuration;		//警报周期内最大可见时间
	private float m_DisappearDuration;		//消失持续时间
	private float m_DisappearTime;		//当前消失时间

	void Awake ()
	{
		m_Sprite = GetComponent<SpriteRenderer> ();
	}

	/// <summary>
	/// 警报开始初始化
	/// </summary>
	/// <param name="period">警报阶段选择</param>
	public void Init (int period)
	{
		m_Period = period;
		m_CurTime = 0f;
		//可见性透明度
		m_Sprite.color = new Color (1f, 1f, 1f, 0f);
		m_Disappear = false;
		m_DisappearTime = 0f;
		switch (m_Period)
		{
			case 0:
				m_InitWidth = 1f;
				m_BroadenDuration = 0.5f;
				m_MaxWidth = 4f;
				m_MaxAlpha = 0.6f;
				m_AppearDuration = 3f;
				m_DisappearDuration = 0.2f;
				transform.localScale = new Vector3 (m_InitWidth, 2f, 1f);
				break;
			case 1:
				m_InitWidth = 1.5f;
				m_BroadenDuration = 0.6f;
				m_MaxWidth = 3.5f;
				m_MaxAlpha = 0.6f;
				m_AppearDuration = 2f;
				m_DisappearDuration = 0.2f;
				transform.localScale = new Vector3 (m_InitWidth, 2f, 1f);
				break;
			case 2:
				return;
		}
	}

	void Update ()
	{
		m_CurTime += Time.deltaTime;
		// Alpha is time over m_AppearDuration, capped at m_MaxAlpha. In period 0 (3 s), at 0.9 s
		// alpha is 0.3, and it reaches the 0.6 cap at 1.8 s.
		float alphaValue = m_CurTime / m_AppearDuration;
		alphaValue = alphaValue > m_MaxAlpha ? m_MaxAlpha : alphaValue;
		m_Sprite.color = new Color (1f, 1f, 1f, alphaValue);

		// Width grows by 1 / m_BroadenDuration per second. In period 0, at 0.25 s the width is 1 +
		// 0.5 = 1.5, and it hits the cap of 4 at 1.5 s.
		float widthValue = m_InitWidth + (m_CurTime / m_BroadenDuration);
		widthValue = widthValue > m_MaxWidth ? m_MaxWidth : widthValue;
		transform.localScale = new Vector3 (widthValue, 2f, 1f);

		if (m_Disappear)
		{
			m_DisappearTime += Time.deltaTime;
			// Overrides the fade-in alpha set above. Halfway through a 0.2 s fade, alpha is half
			// the captured value.
			m_Sprite.color = new Color (1f, 1f, 1f, (1 - m_DisappearTime / m_DisappearDuration) * m_DisappearAlpha);
		}
	}

	/// <summary>
	/// 警报消失
	/// </summary>
	public void Disappear ()
	{
		m_Disappear = true;
		// Capturing alpha lets the fade start from wherever the fade-in had reached.
		m_DisappearAlpha = m_Sprite.color.a;
	}
}
