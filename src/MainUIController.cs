/*
 * Drives the title menu: four cross-fading pages, a detail panel, language and chapter selection,
 * starting or resuming the game, and a quit prompt on Escape. Pages are numbered 1 main, 2
 * chapter, 3 language and 4 cadpaPage. m_CurPage is the page shown, and m_Lock blocks new
 * transitions until CompleteChange clears it. Game-start actions take the lock and hand off,
 * through a SceneSplash fade, to a method that resets SceneController, may update SceneID and
 * SavePoint, and loads a scene. Start loads the saved scene's background asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainUIController : MonoBehaviour
{
	public GameObject mainPage;

	public GameObject chapterPage;

	public GameObject languagePage;

	public GameObject cadpaPage;

	public TweenScale newGame;

	public TweenScale continueGame;

	public TweenScale chapterTs;

	public TweenScale languageTs;

	public TweenScale cadpaTs;

	public GameObject basic;

	public GameObject detail;

	public BoxCollider chapter;

	public BoxCollider language;

	public List<GameObject> chapterList;

	public Transform cameraTrans;

	public TweenAlpha returnDesktop;

	private int m_CurPage;

	private bool m_Lock;

	private bool m_ReturnDesktop;

	private int m_Chapter;

	private void Awake()
	{
		m_CurPage = 1;
	}

	private void Start()
	{
		ShowBackground();
		AudioController.PlayMusic("MainRhythm", 1f, 0f, 0f);
		CheckCADPA();
	}

	private void CheckCADPA()
	{
		// The cadpa entry appears only when PlatformAsync.CheckChinaChannel() returns true.
		cadpaTs.gameObject.SetActive(PlatformAsync.CheckChinaChannel());
	}

	private void Update()
	{
		if (!m_ReturnDesktop && Input.GetKeyUp(KeyCode.Escape))
		{
			// m_ReturnDesktop keeps repeated Escape presses from replaying the prompt until
			// CancelReturnDesktop resets it.
			m_ReturnDesktop = true;
			ShowReturnDesktop();
		}
	}

	public void ChangeToAnotherPage(int fromPage, int toPage)
	{
		// Only page numbers 1 to 4 select a tween. The outgoing page fades from 1 to 0 while the
		// incoming one is activated and fades from 0 to 1.
		TweenAlpha tweenAlpha = null;
		switch (fromPage)
		{
		case 1:
			tweenAlpha = mainPage.GetComponent<TweenAlpha>();
			break;
		case 2:
			tweenAlpha = chapterPage.GetComponent<TweenAlpha>();
			break;
		case 3:
			tweenAlpha = languagePage.GetComponent<TweenAlpha>();
			break;
		case 4:
			tweenAlpha = cadpaPage.GetComponent<TweenAlpha>();
			break;
		}
		tweenAlpha.from = 1f;
		tweenAlpha.to = 0f;
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
		switch (toPage)
		{
		case 1:
			mainPage.SetActive(true);
			tweenAlpha = mainPage.GetComponent<TweenAlpha>();
			break;
		case 2:
			chapterPage.SetActive(true);
			tweenAlpha = chapterPage.GetComponent<TweenAlpha>();
			break;
		case 3:
			languagePage.SetActive(true);
			tweenAlpha = languagePage.GetComponent<TweenAlpha>();
			break;
		case 4:
			cadpaPage.SetActive(true);
			tweenAlpha = cadpaPage.GetComponent<TweenAlpha>();
			break;
		}
		tweenAlpha.from = 0f;
		tweenAlpha.to = 1f;
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
		StartCoroutine(CompleteChange(fromPage, toPage));
	}

	private IEnumerator CompleteChange(int fromPage, int toPage)
	{
		// The one-second wait lets both fades finish before the old page is deactivated and the
		// lock is released.
		yield return new WaitForSeconds(1f);
		m_Lock = false;
		m_CurPage = toPage;
		switch (fromPage)
		{
		case 1:
			mainPage.SetActive(false);
			break;
		case 2:
			chapterPage.SetActive(false);
			break;
		case 3:
			languagePage.SetActive(false);
			break;
		case 4:
			cadpaPage.SetActive(false);
			break;
		}
	}

	public void NewGame()
	{
		if (!m_Lock)
		{
			m_Lock = true;
			newGame.ResetToBeginning();
			newGame.PlayForward();
			// m_Lock stays set here, because the fade's callback loads another scene.
			Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneEnd2, false, EnterNewGame, false);
		}
	}

	private void EnterNewGame()
	{
		SceneController.Get().Clear();
		SceneController.Get().startGame = false;
		PlayerPrefs.SetInt("SceneID", 1);
		PlayerPrefs.SetInt("SavePoint", 0);
		SceneManager.LoadScene("Scene_00");
		// LoadScene completes on a later frame, so this Save still runs.
		PlayerPrefs.Save();
	}

	public void ContinueGame()
	{
		if (!m_Lock)
		{
			m_Lock = true;
			continueGame.ResetToBeginning();
			continueGame.PlayForward();
			Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneEnd2, false, EnterContinueGame, false);
		}
	}

	private void EnterContinueGame()
	{
		SceneController.Get().Clear();
		SceneController.Get().startGame = false;
		if (PlayerPrefs.HasKey("SceneID"))
		{
			// SceneID 0 and 1 both resume Scene_00; a value outside 0 to 4 loads nothing.
			switch (PlayerPrefs.GetInt("SceneID"))
			{
			case 0:
			case 1:
				SceneManager.LoadScene("Scene_00");
				break;
			case 2:
				SceneManager.LoadScene("Scene_02");
				break;
			case 3:
				SceneManager.LoadScene("Scene_03");
				break;
			case 4:
				SceneManager.LoadScene("Scene_04");
				break;
			}
			return;
		}
		// With no save, continuing starts from the beginning like a new game.
		PlayerPrefs.SetInt("SceneID", 0);
		PlayerPrefs.SetInt("SavePoint", 0);
		SceneManager.LoadScene("Scene_00");
		PlayerPrefs.Save();
	}

	public void ShowDetail()
	{
		basic.SetActive(false);
		detail.GetComponent<TweenAlpha>().PlayForward();
		detail.GetComponent<TweenPosition>().PlayForward();
		StartCoroutine("ShowDetailComplte");
	}

	private IEnumerator ShowDetailComplte()
	{
		yield return new WaitForSeconds(1f);
		// The buttons' colliders are switched on only after the 1 s tween, so they cannot be
		// pressed mid-animation.
		chapter.enabled = true;
		language.enabled = true;
	}

	public void CloseDetail()
	{
		// Colliders go off first so the closing panel cannot take clicks.
		chapter.enabled = false;
		language.enabled = false;
		detail.GetComponent<TweenAlpha>().PlayReverse();
		detail.GetComponent<TweenPosition>().PlayReverse();
		StartCoroutine("CloseDetailComplte");
	}

	private IEnumerator CloseDetailComplte()
	{
		yield return new WaitForSeconds(1f);
		basic.SetActive(true);
	}

	/// <summary>
	/// Stores the choice and returns to the main page; the button's own tween gives press feedback.
	/// </summary>
	public void SelectLanguage(TweenScale ts, LanguageType type)
	{
		SceneController.Get().language = (int)type.type;
		ts.ResetToBeginning();
		ts.PlayForward();
		ChangeToPage(1);
	}

	public void ReturnMain(TweenScale ts)
	{
		ts.ResetToBeginning();
		ts.PlayForward();
		ChangeToPage(1);
	}

	public void Chapter()
	{
		chapterTs.ResetToBeginning();
		chapterTs.PlayForward();
		RefreshChapterPage();
		ChangeToPage(2);
	}

	public void Language()
	{
		languageTs.ResetToBeginning();
		languageTs.PlayForward();
		ChangeToPage(3);
	}

	public void ChangeToPage(int page)
	{
		if (m_CurPage != page && !m_Lock)
		{
			m_Lock = true;
			ChangeToAnotherPage(m_CurPage, page);
		}
	}

	private void RefreshChapterPage()
	{
		// Only the first CompleteScene entries are shown; the others keep their scene state.
		if (PlayerPrefs.HasKey("CompleteScene"))
		{
			int completeScene = PlayerPrefs.GetInt("CompleteScene");
			for (int i = 0; i < completeScene; i++)
			{
				// Entries are centred on y = -10 with 160 spacing, top first; for CompleteScene =
				// 3 the y values are 150, -10 and -170. chapterList must hold at least
				// CompleteScene entries.
				chapterList[i].transform.localPosition = new Vector3(0f, 160f * ((completeScene - 1f) * 0.5f - i) - 10f, 0f);
				chapterList[i].SetActive(true);
			}
		}
	}

	private void ShowBackground()
	{
		// With no SceneID saved, no background loads, so CompleteLoadBg and its fade-in never run.
		if (PlayerPrefs.HasKey("SceneID"))
		{
			switch (PlayerPrefs.GetInt("SceneID"))
			{
			case 0:
			case 1:
			case 2:
				cameraTrans.position = Vector3.zero;
				LoadAsynObject.Get().LoadObject(413, Vector3.zero, false, true, "Background", "chapter1", CompleteLoadBg);
				break;
			case 3:
				// SavePoint above 7 in scene 3 picks the chapter3 background; EnterChapter's
				// chapter 4 writes SavePoint 8 for this.
				if (PlayerPrefs.HasKey("SavePoint") && PlayerPrefs.GetInt("SavePoint") > 7)
				{
					cameraTrans.position = new Vector3(-271.8f, 8.5f, -23.4f);
					cameraTrans.rotation = Quaternion.Euler(new Vector3(9f, 0f, 0f));
					LoadAsynObject.Get().LoadObject(415, Vector3.zero, false, true, "Background", "chapter3", CompleteLoadBg);
				}
				else
				{
					cameraTrans.position = new Vector3(-120f, 10.4f, 1.2f);
					LoadAsynObject.Get().LoadObject(414, Vector3.zero, false, true, "Background", "chapter2", CompleteLoadBg);
				}
				break;
			case 4:
				cameraTrans.position = new Vector3(-454.7f, 1.3f, -23.4f);
				LoadAsynObject.Get().LoadObject(416, Vector3.zero, false, true, "Background", "chapter4", CompleteLoadBg);
				break;
			}
		}
	}

	private void CompleteLoadBg()
	{
		Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneStart2, false, null, false);
	}

	public void SelectChapter(int chapter, TweenScale ts)
	{
		if (!m_Lock)
		{
			// m_Chapter is kept because EnterChapter runs later as the splash callback.
			m_Chapter = chapter;
			m_Lock = true;
			ts.ResetToBeginning();
			ts.PlayForward();
			Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneEnd2, false, EnterChapter, false);
		}
	}

	private void EnterChapter()
	{
		SceneController.Get().Clear();
		SceneController.Get().startGame = false;
		// Chapters 3 and 4 both load Scene_03 and differ only in starting SavePoint, 0 or 8;
		// SceneID is not written here.
		switch (m_Chapter)
		{
		case 1:
			PlayerPrefs.SetInt("SavePoint", 0);
			SceneManager.LoadScene("Scene_00");
			break;
		case 2:
			PlayerPrefs.SetInt("SavePoint", 0);
			SceneManager.LoadScene("Scene_02");
			break;
		case 3:
			PlayerPrefs.SetInt("SavePoint", 0);
			SceneManager.LoadScene("Scene_03");
			break;
		case 4:
			PlayerPrefs.SetInt("SavePoint", 8);
			SceneManager.LoadScene("Scene_03");
			break;
		case 5:
			PlayerPrefs.SetInt("SavePoint", 0);
			SceneManager.LoadScene("Scene_04");
			break;
		}
		PlayerPrefs.Save();
	}

	private void ShowReturnDesktop()
	{
		returnDesktop.gameObject.SetActive(true);
		returnDesktop.ResetToBeginning();
		returnDesktop.PlayForward();
	}

	public void ReturnDesktop()
	{
		Application.Quit();
	}

	public void CancelReturnDesktop(TweenScale ts)
	{
		ts.ResetToBeginning();
		ts.PlayForward();
		// The prompt fades out rather than being deactivated, and Escape is accepted again.
		returnDesktop.PlayReverse();
		m_ReturnDesktop = false;
	}

	public void ShowCADPA()
	{
		cadpaTs.ResetToBeginning();
		cadpaTs.PlayForward();
		ChangeToPage(4);
	}
}
