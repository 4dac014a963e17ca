/*
 * Toggles a menu object, optionally disabling its own BoxCollider when shown, and a click opens
 * the settings detail panel.
 */
using UnityEngine;

public class UI_OpenMenuController : MonoBehaviour {

	public UI_SettingController mainController;

	public void Hidden()
	{
		gameObject.SetActive(false);
	}

	public void Show(bool colliderEnable)
	{
		gameObject.SetActive(true);
		gameObject.GetComponent<BoxCollider>().enabled = colliderEnable;
	}

	void OnClick()
	{
		mainController.OpenDetailUI();	
	}
}
