/*
 * Singleton wrapper around a legacy Animation. Awake registers the instance and caches the
 * component. PlayAnimation plays clips by name, and SetComplete records two flags that the getters
 * report. Get returns null until some instance has run Awake.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Scene04Part6InitAni : MonoBehaviour
{
	private static Scene04Part6InitAni m_Instance;

	private Animation m_Ani;

	private bool m_CompleteAni_1;

	private bool m_CompleteAni_2;

	public static Scene04Part6InitAni Get()
	{
		return m_Instance;
	}

	private void Awake()
	{
		m_Instance = this;
		m_Ani = GetComponent<Animation>();
	}

	public bool CompleteAni_1()
	{
		return m_CompleteAni_1;
	}

	public bool CompleteAni_2()
	{
		return m_CompleteAni_2;
	}

	public void SetComplete(int aniID)
	{
		switch (aniID)
		{
		// IDs other than 1 and 2 are ignored.
		case 1:
			m_CompleteAni_1 = true;
			break;

		case 2:
			m_CompleteAni_2 = true;
			break;
		}
	}

	public void PlayAnimation(string aniName)
	{
		m_Ani.Play(aniName);
	}
}
