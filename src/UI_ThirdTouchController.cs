/*
 * Shows a robot info card from an ID. SetData fills the labels, sizes the background to the widest
 * text plus a margin, places the content, and tweens the card in. A click tweens it out, and Close
 * returns it to the "ThirdTouch" pool and clears the IOSMoveController trigger flag.
 */
using UnityEngine;
using System.Collections;

public class UI_ThirdTouchController : MonoBehaviour
{
	public Transform content;
	public UISprite background;
	public UILabel robotName;
	public UILabel company;
	public UILabel type;
	public UILabel usage;
	private TweenScale m_Ts;
	private TweenAlpha m_Ta;
	private bool m_Close;

	private void Awake()
	{
		m_Ts = GetComponent<TweenScale>();
		m_Ta = GetComponent<TweenAlpha>();
	}

	public void SetData(int id)
	{
		m_Close = false;
		ConfigData.Robot robot = GameController.Get().GetRobotByID(id);
		// An ID of 0 is treated as no robot, and the card then stays unshown.
		if (robot.id != 0)
		{
			robotName.text = robot.name;
			company.text = robot.company;
			type.text = robot.type;
			usage.text = robot.usage;
			Vector3 title = Vector3.zero;
			if (robot.company.Length > robot.type.Length)
			{
				title = company.CalculateBounds().size;
			}
			else
			{
				title = type.CalculateBounds().size;
			}
			Vector3 usageSize = usage.CalculateBounds().size;
			// Adds 288 px to the wider of the usage label and the longer of company or type. Usage
			// 400 and title 300 give width 688, and content x = 58 - 344 = -286.
			background.width = usageSize.x > title.x ? (int)(usageSize.x + 288) : (int)(title.x + 288);
			// A usage label taller than 82 px switches to the tall 455 layout.
			background.height = usageSize.y > 82 ? 455 : 390;
			content.localPosition = new Vector3(58 - background.width / 2f, background.height == 455 ? 135.5f : 103);
			Play(true);
		}
	}

	public void Play(bool forward)
	{
		if (forward)
		{
			m_Ts.PlayForward();
			m_Ta.PlayForward();
		}
		else
		{
			m_Ts.PlayReverse();
			m_Ta.PlayReverse();
			StartCoroutine("Close");
		}
	}

	private void OnClick()
	{
		if (!m_Close)
		{
			m_Close = true;
			Play(false);
		}
	}

	IEnumerator Close()
	{
		yield return new WaitForSeconds(0.1f);
		IOSMoveController.Get().hasTriggerThirdTouch = false;
		PathologicalGames.PoolManager.Pools["ThirdTouch"].Despawn(transform);		
	}
}
