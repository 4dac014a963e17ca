/*
 * Button handlers for the end scene: three of them open external web pages through
 * Application.OpenURL, and Quit closes the application, which does nothing inside the editor.
 */
using UnityEngine;

public class EndSceneController : MonoBehaviour {

	public void Facebook()
	{
		Application.OpenURL ("https://www.facebook.com/examplestudio/");
	}

	public void Weibo()
	{
		Application.OpenURL ("http://weibo.com/examplestudio ");
	}

	public void Zalrorix()
	{
		Application.OpenURL ("http://www.studio.example/");
	}

	public void Quit()
	{
		Application.Quit ();
	}
}
