/*
 * Runs the language picker panel. Active fades it in with ta_Start, or fades it out with ta_Close
 * and deactivates it 0.3 s later. SelectLanguage animates the pressed LanguageType button, stores
 * its enum value as an int in SceneController.language, closes the panel and tells the settings UI
 * when UIController exists.
 */
using System.Collections;
using UnityEngine;

public class LanguageController : MonoBehaviour
{
	public enum Language
	{
		chinese = 0,
		french = 1,
		spanish = 2,
		portuguese = 3,
		korean = 4,
		english = 5,
		german = 6,
		traditionalchinese = 7,
		japanese = 8
	}

	public TweenAlpha ta;

	public AnimationCurve ta_Start;

	public AnimationCurve ta_Close;

	public void SelectLanguage(LanguageType type)
	{
		TweenScale component = type.GetComponent<TweenScale>();
		component.ResetToBeginning();
		component.PlayForward();
		SceneController.Get().language = (int)type.type;
		Active(false);
		if (UIController.Instance)
		{
			UIController.Instance.settingControl.closeLanguage();
		}
	}

	public void Active(bool enable)
	{
		if (enable)
		{
			base.gameObject.SetActive(true);
			ta.animationCurve = ta_Start;
			ta.ResetToBeginning();
			ta.PlayForward();
		}
		else
		{
			ta.animationCurve = ta_Close;
			ta.ResetToBeginning();
			ta.PlayForward();
			StartCoroutine("Close");
		}
	}

	private IEnumerator Close()
	{
		yield return new WaitForSeconds(0.3f);
		base.gameObject.SetActive(false);
	}
}
