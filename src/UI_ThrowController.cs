/*
 * Drives a pickup button. Visible(true) pops it in only when the current character's globalID (1,
 * 2 or 20) has its matching pickup flag set. Visible(false) shrinks and fades it out, while Remove
 * grows and fades it in with curve_1, and both then deactivate it. A click sets
 * InputController.Tbutton for about one frame.
 */
using UnityEngine;
using System.Collections;

public class UI_ThrowController : MonoBehaviour
{
	public UISprite sprite;
	public AnimationCurve curve_1;
	public AnimationCurve curve_2;
	public AnimationCurve curve_3;
	private TweenScale m_Scale;
	private TweenAlpha m_Alpha;
	/// <summary>
	/// Set once a hide starts, blocking clicks and repeat hides. OnEnable clears it for the next
	/// showing.
	/// </summary>
	private bool m_Remove;

	[HideInInspector]
	public bool ABIPickUp;
	[HideInInspector]
	public bool DDPickUp;
	[HideInInspector]
	public bool JamiePickUp;

	private void Awake()
	{
		m_Scale = GetComponent<TweenScale>();
		m_Alpha = GetComponent<TweenAlpha>();
	}

	private void OnEnable()
	{
		m_Remove = false;
	}

	public void Visible(bool visible)
	{
		if (visible
			&& ((SceneController.Get().curCharacter.ani.globalID == 1 && ABIPickUp)
				|| (SceneController.Get().curCharacter.ani.globalID == 2 && DDPickUp)
				|| (SceneController.Get().curCharacter.ani.globalID == 20 && JamiePickUp)))
		{
			gameObject.SetActive(true);
			m_Scale.from = new Vector3(0.8f, 0.8f, 1);
			m_Scale.to = Vector3.one;
			m_Scale.animationCurve = curve_2;
			m_Scale.duration = 0.1f;
			m_Scale.ResetToBeginning();
			m_Scale.PlayForward();
			m_Alpha.from = 0;
			m_Alpha.to = 0.8f;
			m_Alpha.animationCurve = curve_2;
			m_Alpha.duration = 0.1f;
			m_Alpha.ResetToBeginning();
			m_Alpha.PlayForward();
		}
		else
		{
			if (gameObject.activeSelf && !m_Remove)
			{
				m_Remove = true;
				m_Scale.from = Vector3.one;
				m_Scale.to = new Vector3(0.8f, 0.8f, 1);
				m_Scale.animationCurve = curve_3;
				m_Scale.duration = 0.1f;
				m_Scale.ResetToBeginning();
				m_Scale.PlayForward();
				m_Alpha.from = 0.8f;
				m_Alpha.to = 0;
				m_Alpha.animationCurve = curve_3;
				m_Alpha.duration = 0.1f;
				m_Alpha.ResetToBeginning();
				m_Alpha.PlayForward();

				// Coroutines need an active object, so deactivation is only scheduled when active.
				if (gameObject.activeSelf)
					StartCoroutine(DespawnTrans(m_Scale.duration));
			}
		}
	}

	public void Remove()
	{
		if (!m_Remove)
		{
			m_Remove = true;
			m_Scale.from = new Vector3(0.8f, 0.8f, 1);
			m_Scale.to = Vector3.one;
			m_Scale.animationCurve = curve_1;
			m_Scale.duration = 0.2f;
			m_Scale.ResetToBeginning();
			m_Scale.PlayForward();
			m_Alpha.from = 0;
			m_Alpha.to = 0.8f;
			m_Alpha.animationCurve = curve_1;
			m_Alpha.duration = 0.2f;
			m_Alpha.ResetToBeginning();
			m_Alpha.PlayForward();

			if (gameObject.activeSelf)
				StartCoroutine(DespawnTrans(m_Scale.duration));
		}
	}

	/// <summary>
	/// The zero wait resumes on the next frame, which clears Tbutton. The object deactivates after
	/// the tween's duration.
	/// </summary>
	IEnumerator DespawnTrans(float duration)
	{
		yield return new WaitForSeconds(0);
		InputController.Get().Tbutton = false;
		yield return new WaitForSeconds(duration);
		gameObject.SetActive(false);
	}

	IEnumerator ResetButton()
	{
		yield return new WaitForSeconds(0);
		InputController.Get().Tbutton = false;
	}

	private void OnClick()
	{
		// Only fires while not being removed and while IOSMoveController allows moving.
		// ResetButton clears the flag on the next frame.
		if (m_Remove == false && IOSMoveController.Get().WhetherMove())
		{
			InputController.Get().Tbutton = true;
			StartCoroutine(ResetButton());
		}
	}
}
