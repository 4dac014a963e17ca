/*
 * Runs a tap-driven quick-time event: StartQte sets energy to 5, Update drains it by 0.9 per
 * second, each click adds 0.3, and the event ends as a failure at 2 or a success at 8. Callers
 * reach the instance through Get, poll QTEComplete then QTESuccess, and call CloseUI, which tweens
 * the panel out and deactivates it half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_TouchScreenController : MonoBehaviour 
{
	public Transform innerCircle;
	public GameObject icon;
	private bool m_StartQTE = false;
	public float m_QTEEnergy = 0f;
	private bool m_QTESuccess = false;
	public static UI_TouchScreenController m_Instance;
	void Awake()
	{
		m_Instance = this;
	}

	void OnDestroy()
	{
		m_Instance = null;
	}
	// Update is called once per frame
	void Update () 
	{
		if(m_StartQTE)
		{
			m_QTEEnergy -= 0.9f * Time.deltaTime;
			// Without clicks, energy falls from 5 to 2 in about 3.3 seconds; reaching 8 needs ten
			// clicks more than the drain removes.
			if(m_QTEEnergy <= 2f)
			{
				m_QTESuccess = false;
				m_StartQTE = false;
			}
			else if(m_QTEEnergy >= 8f)
			{
				m_QTESuccess = true;
				m_StartQTE = false;
			}

			// Maps energy 2..8 to scale 0..1, so 5 gives 0.5; on the ending frame the scale can
			// land slightly past either bound.
			innerCircle.localScale = Vector3.one * (m_QTEEnergy-2f)/ 6f;
		}
	}

	public static UI_TouchScreenController Get()
	{
		return m_Instance;
	}

	public void StartQte()
	{
		m_QTEEnergy = 5;
		m_StartQTE = true;
		innerCircle.localScale = Vector3.one * (m_QTEEnergy-2f)/ 6f;
	}

	public bool QTEComplete()
	{
		return !m_StartQTE;
	}

	public bool QTESuccess()
	{
		return m_QTESuccess;
	}

	void OnClick()
	{
		if(m_StartQTE)
			m_QTEEnergy += 0.3f;
	}

	public void CloseUI()
	{
		if(m_QTESuccess)
		{
			TweenScale toScale = GetComponent<TweenScale>();
			toScale.from = Vector3.one;
			toScale.to = new Vector3(1.4f, 1.4f, 1f);
			toScale.ResetToBeginning();
			toScale.PlayForward();

			toScale = innerCircle.GetComponent<TweenScale>();
			toScale.from = Vector3.one;
			toScale.to = new Vector3(0.5f, 0.5f, 1f);
			toScale.ResetToBeginning();
			toScale.PlayForward();
		}
		else
		{
			TweenScale toScale = GetComponent<TweenScale>();
			toScale.from = Vector3.one;
			toScale.to = new Vector3(0.5f, 0.5f, 1f);
			toScale.ResetToBeginning();
			toScale.PlayForward();
		}

		TweenAlpha toAlpha = GetComponent<TweenAlpha>();
		toAlpha.from = 1f;
		toAlpha.to = 0f;
		toAlpha.ResetToBeginning();
		toAlpha.PlayForward();
		icon.SetActive(false);

		StartCoroutine("DisableUI");
	}

	IEnumerator DisableUI()
	{
		yield return new WaitForSeconds(0.5f);
		gameObject.SetActive(false);
	}
}
