/*
 * Turns an NGUI press on this widget into InputController flags. A release within half a second
 * sets jump, while holding past 0.5 s sets Qbutton. Each flag stays set for about one frame and is
 * then cleared.
 */
using UnityEngine;

public class RightTouchController : MonoBehaviour
{
	private bool m_IsPressed;
	private float m_PressTime;
	void OnPress(bool pressed)
	{
		if (pressed) //when finger push
		{
			if (m_IsPressed == false)
			{
				m_IsPressed = true;
				m_PressTime = 0;
			}
		}
		else
		{
			// Skipped after a long press, since Update already ended the press; that release sets
			// no jump.
			if (m_IsPressed == true)
			{
				InputController.Get().jump = true;
				m_IsPressed = false;
			}
		}
	}

	void Update()
	{
		if (m_IsPressed == true)
		{
			m_PressTime += Time.deltaTime;
			// The long press fires while the finger is still down and ends the press, so no jump
			// follows it.
			if (m_PressTime > 0.5f)
			{
				InputController.Get().Qbutton = true;
				m_IsPressed = false;
				m_PressTime = 0;
			}
		}
		else
		{
			// After a short release m_PressTime is still positive, so one more frame passes with
			// jump set before the else branch clears both flags.
			if (m_PressTime > 0)
			{
				m_PressTime = 0;
			}
			else
			{
				InputController.Get().jump = false;
				InputController.Get().Qbutton = false;
			}
		}



	}
}
