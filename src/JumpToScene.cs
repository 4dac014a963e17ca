/*
 * Loads the scene named by SceneController.jumpToSceneName immediately on Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class JumpToScene : MonoBehaviour
{
	private void Awake()
	{
		SceneManager.LoadScene(SceneController.Get().jumpToSceneName);
	}
}
