/*
 * Initialises an optional intro controller on wake, and a click asks the settings controller to
 * show hints.
 */
using UnityEngine;

public class UI_HintController : MonoBehaviour {

	public UI_DetailController detailController;
	public UI_IntroController introController;

	void Awake()
	{
		if (introController)
		{
			introController.Init();	
		}
	}

	void OnClick()
	{
		detailController.mainController.ShowHint();	
	}
}
