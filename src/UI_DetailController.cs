/*
 * Drives a settings detail panel: Show plays alpha and position tweens forward, and Hidden
 * reverses them, disables the panel's buttons, and starts a coroutine that hands control back to
 * the settings controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_DetailController : MonoBehaviour {

	public UI_SettingController mainController;
	public UI_HintController hintController;

	public TweenAlpha tweenAlpha;
	public TweenPosition tweenPos;

	public BoxCollider returnMain;

	public BoxCollider language;

	public BoxCollider screenShot;

	public BoxCollider hints;

	public BoxCollider privacy;

    void Awake()
    {
        ProcessPrivacy();
    }

	public void ProcessPrivacy()
	{
		if (privacy)
		{
			// The privacy button is kept only on China channels other than this one named channel.
			// Clearing the field also makes Hidden skip it.
			if ((PlatformAsync.GetChannel() == "huawei1") || !PlatformAsync.CheckChinaChannel())
			{
				privacy.gameObject.SetActive(false);	
				privacy = null;
			}
		}
	}

	public void Show(float time)
	{
		gameObject.SetActive(true);
		tweenAlpha.PlayForward();
		tweenPos.PlayForward();
	}

	public void Hidden()
	{
		tweenAlpha.PlayReverse();
		tweenPos.PlayReverse();
		if (returnMain)
		{
			returnMain.enabled = false;
		}
		if (language)
		{
			language.enabled = false;
		}
		if (privacy)
		{
			privacy.enabled = false;
		}
		// The coroutine is started by its name as a string, so renaming ShowOpenMenu breaks this
		// call without a compile error.
		StartCoroutine("ShowOpenMenu");
	}

	IEnumerator ShowOpenMenu()
	{
		// The first wait gives the reverse tweens time to play. OpenMainUI(false) runs before the
		// panel is turned off and OpenMainUI(true) runs after it.
		yield return new WaitForSeconds(0.8F);
		mainController.OpenMainUI(false);
		yield return new WaitForSeconds(0.2F);
		gameObject.SetActive(false);
		mainController.OpenMainUI(true);
	}
}
