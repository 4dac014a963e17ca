/*
 * Turns touches on this widget into movement and a tap action through InputController: drags set x
 * and y, and a short still press sets Ebutton.
 */
using UnityEngine;

public class LeftTouchController : MonoBehaviour
{
	private bool m_IsPressed;

	private float m_PressTime;

	private Vector2 m_OriginPos;

	private void OnPress(bool pressed)
	{
		if (pressed)
		{
			m_IsPressed = true;
			m_PressTime = 0f;
			m_OriginPos = UICamera.currentTouch.pos;
		}
		else
		{
			// A tap is a press under 1 s that ends within 2 pixels of where it began.
			if (m_PressTime < 1f && (UICamera.currentTouch.pos - m_OriginPos).magnitude < 2f)
			{
				InputController.Get().Ebutton = true;
			}
			m_IsPressed = false;
			m_OriginPos = Vector2.zero;
			InputController.Get().x = 0f;
			InputController.Get().y = 0f;
		}
	}

	private void OnDrag()
	{
		Vector2 vector = UICamera.currentTouch.pos - m_OriginPos;
		// Past a 2-pixel dead zone, each axis reads ±1 when its offset exceeds 1; a drag of (5,
		// 0.5) gives x = 1, y = 0.
		if (vector.magnitude > 2f)
		{
			if (vector.x > 1f || vector.x < -1f)
			{
				InputController.Get().x = ((!(vector.x > 0f)) ? (-1) : 1);
			}
			else
			{
				InputController.Get().x = 0f;
			}
			if (vector.y > 1f || vector.y < -1f)
			{
				InputController.Get().y = ((!(vector.y > 0f)) ? (-1) : 1);
			}
			else
			{
				InputController.Get().y = 0f;
			}
		}
		else
		{
			InputController.Get().x = 0f;
			InputController.Get().y = 0f;
		}
	}

	private void OnDragEnd()
	{
		InputController.Get().x = 0f;
		InputController.Get().y = 0f;
	}

	private void Update()
	{
		if (m_IsPressed)
		{
			m_PressTime += Time.deltaTime;
		}
		else if (m_PressTime > 0f)
		{
			m_PressTime = 0f;
		}
		else
		{
			InputController.Get().Ebutton = false;
		}
	}
}
