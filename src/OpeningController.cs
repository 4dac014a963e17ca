/*
 * Plays the opening: it fades in and starts the camera animation and music. Once MovePerson is
 * called, characters 1 and 2 slide each frame until their stop methods switch each to an idle
 * loop. Splash fades out, and JumpToScene_02 records progress and loads Scene_02.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpeningController : MonoBehaviour
{
	private bool m_StartMoveAbi;

	private bool m_StartMoveDD;

	private Vector3 abiSpeed;

	private Vector3 ddSpeed;

	private void Start()
	{
		// Each speed is displacement over duration. Character 1 covers (2.182, 0.547, 0.82) in 2
		// s, giving (1.091, 0.2735, 0.41) per second; character 2 covers (0.565, 0.16, 0) in 1.5
		// s.
		abiSpeed = (new Vector3(131.772f, 2.41f, -5.66f) - new Vector3(129.59f, 1.863f, -6.48f)) / 2f;
		ddSpeed = (new Vector3(130.815f, 2.44f, -5.802f) - new Vector3(130.25f, 2.28f, -5.802f)) / 1.5f;
		Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneStart, false, null, false);
		Camera.main.GetComponent<Animation>().Play();
		AudioController.Play("win_loop");
	}

	private void Update()
	{
		if (m_StartMoveAbi)
		{
			SceneController.Get().GetSkeletonAnimationByID(1).transform.position += abiSpeed * Time.deltaTime;
		}
		if (m_StartMoveDD)
		{
			SceneController.Get().GetSkeletonAnimationByID(2).transform.position += ddSpeed * Time.deltaTime;
		}
	}

	public void MovePerson()
	{
		m_StartMoveAbi = true;
		m_StartMoveDD = true;
	}

	public void StopMoveAbi()
	{
		m_StartMoveAbi = false;
		SceneController.Get().PlayAnimation(1, "ABI_inthesand_stay", true, true, 1f, 0);
	}

	public void StopMovedd()
	{
		m_StartMoveDD = false;
		SceneController.Get().PlayAnimation(2, "DD_stayBACK", true, true, 1f, 0);
	}

	public void Splash()
	{
		Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneEnd2, false, JumpToScene_02, false);
	}

	public void JumpToScene_02()
	{
		SceneController.Get().Clear();
		PlayerPrefs.SetInt("SavePoint", 0);
		PlayerPrefs.SetInt("SceneID", 2);
		// CompleteScene is raised to at least 1 and never lowered, which lets the menu's chapter
		// list show the first entry.
		if (PlayerPrefs.HasKey("CompleteScene"))
		{
			if (PlayerPrefs.GetInt("CompleteScene") < 1)
			{
				PlayerPrefs.SetInt("CompleteScene", 1);
			}
		}
		else
		{
			PlayerPrefs.SetInt("CompleteScene", 1);
		}
		SceneManager.LoadScene("Scene_02");
		PlayerPrefs.Save();
	}
}
