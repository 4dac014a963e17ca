/*
 * Animates a noise overlay by stepping through eight frames every 0.067 s, about 15 per second.
 * Sprite "001" is shown at 0, 90, 180 and 270 degrees, then "002" at the same angles.
 */
using UnityEngine;

public class NoiseEffect : MonoBehaviour
{
	private int m_Index;

	private UISprite m_Sprite;

	private void Start()
	{
		m_Index = 0;
		m_Sprite = GetComponent<UISprite>();
		InvokeRepeating("NoiseChange", 0f, 0.067f);
	}

	private void NoiseChange()
	{
		switch (m_Index)
		{
		case 0:
			m_Sprite.spriteName = "001";
			base.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			break;
		case 1:
			m_Sprite.spriteName = "001";
			base.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
			break;
		case 2:
			m_Sprite.spriteName = "001";
			base.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
			break;
		case 3:
			m_Sprite.spriteName = "001";
			base.transform.rotation = Quaternion.Euler(0f, 0f, 270f);
			break;
		case 4:
			m_Sprite.spriteName = "002";
			base.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			break;
		case 5:
			m_Sprite.spriteName = "002";
			base.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
			break;
		case 6:
			m_Sprite.spriteName = "002";
			base.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
			break;
		case 7:
			m_Sprite.spriteName = "002";
			base.transform.rotation = Quaternion.Euler(0f, 0f, 270f);
			break;
		}
		m_Index++;
		// Wrapping at 8 repeats the cycle every 8 × 0.067 = 0.536 s.
		if (m_Index == 8)
		{
			m_Index = 0;
		}
	}
}
