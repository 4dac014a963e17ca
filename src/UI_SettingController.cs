/*
 * Runs the in-game settings panel. It opens and closes the detail menu, times hint prompts, and
 * shows pause dialogs for language, return-to-main and quit. It also captures, saves and shares
 * screenshots. The pause dialogs and the screenshot preview set Time.timeScale to 0, and the
 * dialog openers only act while it is non-zero, so they cannot stack. The hint timer runs on
 * scaled time and therefore stops while paused. StartHint sets the current hint, Update counts
 * time until the hint's duration, and CompleteHint or CompleteHintSpark moves on to the next
 * incomplete hint. Saving a screenshot asks native code for permission, and the reply arrives
 * through a registered callback.
 */
using UnityEngine;
using System.Collections;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class UI_SettingController : MonoBehaviour
{
	public UI_OpenMenuController openMenu;
	public UI_DetailController detailMenu;
	public BoxCollider mainUICollider;
	public GameObject center;
	public UI_HintController hint;
	public GameObject hintSpark;
	public UITexture hintPic;

	//Language
	public LanguageController languageCtrl;
	public TweenAlpha background;
	public TweenAlpha background_2;
	public LanguageController returanMainScene;
	public LanguageController quitGameObj;
	public UISprite languageSprite;
	public UISprite returnMainSprite;
	public UISprite quitGameSprite;

	public TweenAlpha ScreenShotTa;
	public UITexture UI_ScreenShot;
	public BoxCollider UI_saveScreenShot;
	public BoxCollider UI_shareScreenShot;
	public BoxCollider UI_cancelScreenShot;

	/// <summary>
	/// Ordered hint IDs from the last StartHint call; its last entry ends the sequence in
	/// CompleteHint.
	/// </summary>
	private List<int> m_HintList = new List<int>();
	/// <summary>
	/// -1 means no active hint, which stops Update's timer and makes ShowHint do nothing.
	/// </summary>
	private int m_CurHintID;
	/// <summary>
	/// Seconds counted on the current hint, compared against m_Duration in Update.
	/// </summary>
	private float m_StartTime;
	private float m_Duration;
	/// <summary>
	/// Set once the spark has been shown for the current hint, so Update stops counting until
	/// CompleteHintSpark clears it.
	/// </summary>
	private bool m_VisibleHintSpark;
	/// <summary>
	/// Blocks repeated confirm or cancel taps. It is cleared by the close-delay coroutines or by
	/// MainScene.
	/// </summary>
	private bool hasChoose;

	/// <summary>
	/// Screenshot flags. Each guards its public entry point against re-entry until the matching
	/// coroutine or Share clears it.
	/// </summary>
	private bool m_StartScreenShot;
	private bool m_SaveScreenShot;
	private bool m_ShareScreenShot;
	private bool m_InEndOfFrame;

	/// <summary>
	/// Re-runs the permission callback after rendering so ReadPixels sees a finished frame. The
	/// flag is held only for that call and is reset in finally even if the call throws, so a later
	/// reply is deferred again.
	/// </summary>
	private IEnumerator EndOfFramePermissionResult(string param)
	{
		yield return new WaitForEndOfFrame();
		m_InEndOfFrame = true;
		try
		{
			OnCheckExternalStoragePermissionResult(param);
		}
		finally
		{
			m_InEndOfFrame = false;
		}
	}

	[DllImport("__Internal", EntryPoint = "_SavePhoto")]
	private static extern void _SavePhoto(string readAddr);

	private void Awake()
	{
		m_CurHintID = -1;
	}

	public void OpenDetailUI()
	{		
		openMenu.Hidden();
		detailMenu.Show(m_StartTime);
		StartCoroutine("CanReturnMainUI");
	}

	void Start()
	{
		// Only this callback is registered here, and all three names are unregistered in
		// OnDestroy.
		PlatformAsync.RegisterNativeCallback("OnCheckExternalStoragePermissionResult", OnCheckExternalStoragePermissionResult);
	}

	void OnDestroy()
	{
		PlatformAsync.UnregisterNativeCallback("OnCheckExternalStoragePermissionResult");
		PlatformAsync.UnregisterNativeCallback("OnCheckPhotoPermissionResult");
		PlatformAsync.UnregisterNativeCallback("OnSavePhotoResult");
	}

	public void OpenMainUI(bool colliderEnable)
	{
		openMenu.Show(colliderEnable);
	}

	/// <summary>
	/// Acts only while mainUICollider is enabled and then disables it. After one close, further
	/// calls do nothing until CanReturnMainUI re-enables the collider.
	/// </summary>
	public void CloseDetailUI()
	{
		if (mainUICollider.enabled)
		{
			mainUICollider.enabled = false;
			detailMenu.Hidden();
		}
	}

	private void OnClick()
	{
		CloseDetailUI();
	}

	IEnumerator DisableCenter()
	{
		yield return new WaitForSeconds(0.2f);
		center.SetActive(false);
	}

	/// <summary>
	/// One scaled second after OpenDetailUI, this enables the detail buttons and the main collider,
	/// which lets CloseDetailUI work again.
	/// </summary>
	IEnumerator CanReturnMainUI()
	{
		yield return new WaitForSeconds(1f);
		if (detailMenu.returnMain)
			detailMenu.returnMain.enabled = true;
		if (detailMenu.language)
			detailMenu.language.enabled = true;
        if(detailMenu.privacy)
            detailMenu.privacy.enabled = true;
		detailMenu.hints.enabled = true;
		mainUICollider.enabled = true;
	}

	public void ShowHintSpark()
	{
		TweenAlpha ta = hint.GetComponent<TweenAlpha>();
		ta.ResetToBeginning();
		hint.gameObject.SetActive(true);
		ta.PlayForward();

		ta = hintSpark.GetComponent<TweenAlpha>();
		ta.ResetToBeginning();
		hintSpark.gameObject.SetActive(true);
		ta.PlayForward();
	}

	public void ShowHint()
	{
		// Loads the current hint's picture through Resources by the path from GameController, then
		// fades the center panel in.
		if (m_CurHintID != -1)
		{
			hintPic.mainTexture = Resources.Load<Texture>(GameController.Get().GetHintByID(m_CurHintID).path);
			TweenAlpha ta = center.GetComponent<TweenAlpha>();
			ta.PlayForward();
			center.SetActive(true);
		}
	}

	/// <summary>
	/// hintList must have at least one element. The state resets only when its first ID differs
	/// from the current one, so repeating the same list does not restart the timer. The list object
	/// itself is stored, not copied.
	/// </summary>
	public void StartHint(List<int> hintList)
	{
		if (hintList[0] != m_CurHintID)
		{
			m_HintList = hintList;
			m_CurHintID = m_HintList[0];
			m_StartTime = 0;
			// The duration is the number of seconds Update waits before showing the spark.
			m_Duration = GameController.Get().GetHintByID(m_CurHintID).duration;
		}
	}

	/// <summary>
	/// Each hint is completed only once. If it is the current hint, the spark closes and the next
	/// incomplete hint in the list becomes current.
	/// </summary>
	public void CompleteHint(int hintID)
	{
		if (!GameController.Get().GetHintByID(hintID).complete)
		{
			GameController.Get().GetHintByID(hintID).complete = true;
			if (hintID == m_CurHintID)
			{
				CompleteHintSpark();
			}
			// Completing the list's last ID ends the whole sequence, even when earlier hints are
			// still incomplete, and m_CurHintID returns to -1.
			if (m_HintList.Count > 0 && m_HintList[m_HintList.Count - 1] == hintID)
			{
				m_StartTime = 0;
				m_VisibleHintSpark = false;
				hint.GetComponent<TweenAlpha>().PlayReverse();
				// Coroutines cannot be started on an inactive object, so when inactive the hint is
				// hidden at once by zeroing its alpha.
				if (gameObject.activeSelf)
				{
					StartCoroutine("CloseHint");
				}
				else
				{
					hint.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0f);
					hint.gameObject.SetActive(false);
				}
				m_CurHintID = -1;
			}
		}
	}

	/// <summary>
	/// Hides the hint, then scans m_HintList in order for the first incomplete hint. For list
	/// [3,4,5] with 3 complete, hint 4 becomes current with its own duration and the timer restarts
	/// from 0.
	/// </summary>
	public void CompleteHintSpark()
	{
		m_StartTime = 0;
		m_VisibleHintSpark = false;
		hint.GetComponent<TweenAlpha>().PlayReverse();
		if (gameObject.activeSelf)
		{
			StartCoroutine("CloseHint");
		}
		else
		{
			hint.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0f);
			hint.gameObject.SetActive(false);
		}
		for (int i = 0, count = m_HintList.Count; i < count; ++i)
		{
			HintData d = GameController.Get().GetHintByID(m_HintList[i]);
			if (!d.complete)
			{
				m_CurHintID = m_HintList[i];
				m_Duration = d.duration;
				return;
			}
		}
		m_CurHintID = -1;
	}

	public void showReturnMainScene()
	{
		// Opens only when the game is not already paused. This prevents a second dialog from
		// opening over the first.
		if (Time.timeScale != 0)
		{
			Time.timeScale = 0;
			background.gameObject.SetActive(true);
			background.from = 0f;
			background.to = 0.5f;
			background.ResetToBeginning();
			background.PlayForward();

			returanMainScene.Active(true);
			// The raised depth draws the sprite above the faded background.
			// CloseReturnMainSceneDelay restores it to 11.
			returnMainSprite.depth = 15;
		}
	}

	public void showQuitGame()
	{
		if (Time.timeScale != 0)
		{
			Time.timeScale = 0;
			background_2.gameObject.SetActive(true);
			background_2.from = 0f;
			background_2.to = 0.5f;
			background_2.ResetToBeginning();
			background_2.PlayForward();

			quitGameObj.Active(true);
			quitGameSprite.depth = 17;
		}
	}

	/// <summary>
	/// hasChoose stays set here until MainScene runs as the StartSplash callback, so a second tap
	/// on return or cancel is ignored.
	/// </summary>
	public void returnMainScene(TweenScale ts)
	{
		if (!hasChoose)
		{
			hasChoose = true;
			ts.ResetToBeginning();
			ts.PlayForward();
			Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneEnd, false, MainScene,false);
		}
	}

	public void cancelReturnMainScene(TweenScale ts)
	{
		// The background check ignores cancel when no return dialog is open.
		if (!hasChoose && background.gameObject.activeSelf)
		{
			hasChoose = true;
			ts.ResetToBeginning();
			ts.PlayForward();
			background.from = 0.5f;
			background.to = 0f;
			background.ResetToBeginning();
			background.PlayForward();
			// The scaled time must resume first, or the WaitForSeconds in the close coroutine
			// would never finish.
			Time.timeScale = 1;

			returanMainScene.Active(false);
			StartCoroutine(CloseReturnMainSceneDelay());
		}
	}

	public void quitGame(TweenScale ts)
	{
		Application.Quit();
	}

	public void cancelQuit(TweenScale ts)
	{
		// Mirrors cancelReturnMainScene for the quit dialog and its own background.
		if (!hasChoose && background_2.gameObject.activeSelf)
		{
			hasChoose = true;
			ts.ResetToBeginning();
			ts.PlayForward();
			background_2.from = 0.5f;
			background_2.to = 0f;
			background_2.ResetToBeginning();
			background_2.PlayForward();
			Time.timeScale = 1;

			quitGameObj.Active(false);
			StartCoroutine(CloseQuitGameDelay());
		}
	}

	public void chooseLanguage()
	{
		if (Time.timeScale != 0)
		{
			Time.timeScale = 0;
			background.gameObject.SetActive(true);
			background.from = 0f;
			background.to = 0.5f;
			background.ResetToBeginning();
			background.PlayForward();

			languageCtrl.Active(true);
			languageSprite.depth = 15;
		}
	}

    public void ShowPrivacy()
    {
        Debug.Log("ShowPrivacy");
        PlatformAsync.CallNative("ShowPrivacy",string.Empty);
        CloseDetailUI();
    }

	/// <summary>
	/// Has no hasChoose guard. The language sprite depth returns to 11 and the detail UI closes
	/// after 0.5 s.
	/// </summary>
	public void closeLanguage()
	{
		if (background.gameObject.activeSelf)
		{
            background.from = 0.5f;
            background.to = 0f;
            background.ResetToBeginning();
            background.PlayForward();
            Time.timeScale = 1;
            StartCoroutine(CloseLanguageDelay());
		}
	}

	/// <summary>
	/// Resets the pause and choice state before loading MainScene by name, so the next scene starts
	/// unpaused.
	/// </summary>
	void MainScene()
	{
		SceneController.Get().Clear();
		Time.timeScale = 1;
		hasChoose = false;
		SceneController.Get().startGame = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
	}

	private void Update()
	{
		// Counts scaled time, so a pause freezes the timer. With a 5 s duration at 60 fps, the
		// spark shows after about 301 frames.
		if (m_CurHintID != -1 && !m_VisibleHintSpark)
		{
			m_StartTime += Time.deltaTime;
			if (m_StartTime > m_Duration)
			{
				m_VisibleHintSpark = true;
				ShowHintSpark();
			}
		}
	}

	public void HintSparkEnd()
	{
		hintSpark.SetActive(false);
	}

	IEnumerator CloseHint()
	{
		yield return new WaitForSeconds(0.2f);
		hint.gameObject.SetActive(false);
	}

	IEnumerator CloseLanguageDelay()
	{
		yield return new WaitForSeconds(0.5f);
		background.gameObject.SetActive(false);
		languageSprite.depth = 11;
		CloseDetailUI();
	}

	IEnumerator CloseReturnMainSceneDelay()
	{
		yield return new WaitForSeconds(0.5f);
		background.gameObject.SetActive(false);
		returnMainSprite.depth = 11;
		hasChoose = false;
		CloseDetailUI();
	}

	IEnumerator CloseQuitGameDelay()
	{
		yield return new WaitForSeconds(0.5f);
		background_2.gameObject.SetActive(false);
		quitGameSprite.depth = 11;
		hasChoose = false;
	}

	public void ScreenShot()
	{
		if (!m_StartScreenShot)
		{
			m_StartScreenShot = true;
			// Pauses the game for the whole preview. CloseScreenShotIEnum resumes it.
			Time.timeScale = 0;
			StartCoroutine(ScreenShotUpper());
		}
	}

	IEnumerator ScreenShotUpper()
	{
		yield return new WaitForEndOfFrame();

		Camera c = Camera.main;
		// Converts the camera's normalized viewport to pixels. A full viewport (0,0,1,1) on a
		// 1920x1080 screen gives a 1920x1080 capture.
		Rect r = new Rect(c.rect.x * Screen.width, c.rect.y * Screen.height, c.rect.width * Screen.width, c.rect.height * Screen.height);

		RenderTexture rt = new RenderTexture((int)r.width, (int)r.height, 24);
		// Renders the camera into an off-screen target, reads it into a CPU texture, then detaches
		// and destroys the target.
		c.targetTexture = rt;
		c.Render();
		RenderTexture.active = rt;
		Texture2D screenShot = new Texture2D((int)r.width, (int)r.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels(new Rect(0, 0, r.width, r.height), 0, 0);
		screenShot.Apply();
		c.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);

		UI_ScreenShot.mainTexture = screenShot;
		ScreenShotTa.gameObject.SetActive(true);
		ScreenShotTa.PlayForward();

		// Waits on real time because timeScale is 0 and a scaled WaitForSeconds would never
		// finish. The buttons unlock after 0.5 s.
		var curTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - curTime < 0.5f)
			yield return null;

		UI_saveScreenShot.enabled = true;
		UI_shareScreenShot.enabled = true;
		UI_cancelScreenShot.enabled = true;
	}

	public void SaveScreenShot()
	{
		if (!m_SaveScreenShot)
		{
			m_SaveScreenShot = true;
			UI_saveScreenShot.enabled = false;
			UI_shareScreenShot.enabled = false;
			UI_cancelScreenShot.enabled = false;

			UI_saveScreenShot.GetComponent<TweenScale>().ResetToBeginning();
			UI_saveScreenShot.GetComponent<TweenScale>().PlayForward();
			StartCoroutine(SaveScreenShotIEnum());
		}
	}

	/// <summary>
	/// Only asks for permission. The capture happens later in
	/// OnCheckExternalStoragePermissionResult, and the buttons unlock after 0.5 real seconds
	/// whether or not a reply has arrived.
	/// </summary>
	IEnumerator SaveScreenShotIEnum()
	{
        yield return new WaitForEndOfFrame();

        PlatformAsync.CallNative("checkExternalStoragePermission",string.Empty);
        var curTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - curTime < 0.5f)
            yield return null;

		UI_saveScreenShot.enabled = true;
		UI_shareScreenShot.enabled = true;
		UI_cancelScreenShot.enabled = true;
		m_SaveScreenShot = false;
	}

	public void CloseScreenShot()
	{
		ScreenShotTa.PlayReverse();

		UI_saveScreenShot.enabled = false;
		UI_shareScreenShot.enabled = false;
		UI_cancelScreenShot.enabled = false;
		UI_cancelScreenShot.GetComponent<TweenScale>().ResetToBeginning();
		UI_cancelScreenShot.GetComponent<TweenScale>().PlayForward();
		StartCoroutine(CloseScreenShotIEnum());
	}

    void OnCheckExternalStoragePermissionResult(string param)
    {
        // A native reply can come at any point in the frame, so it is deferred to end of frame
        // before reading pixels.
        if (!m_InEndOfFrame)
        {
            StartCoroutine(EndOfFramePermissionResult(param));
            return;
        }
        int language = SceneController.Get().language;
        JObject jo = JsonConvert.DeserializeObject<JObject>(param);
        // A code of 0 means permission was granted. Any other value shows the failure toast.
        bool granted = jo.Value<int>("code")==0;
        if(granted)
        {
            Camera c = Camera.main;
            // Crops 10% off each side. On a 1920x1080 full viewport, this reads a 1536x864 area
            // starting at (192,108), which leaves out the preview frame.
            Rect r = new Rect((0.1f * c.rect.width + c.rect.x) * Screen.width, (0.1f * c.rect.height + c.rect.y) * Screen.height,
                c.rect.width * 0.8f * Screen.width, c.rect.height * 0.8f * Screen.height);
            Texture2D screenShot = new Texture2D((int)r.width, (int)r.height, TextureFormat.RGB24, false);
            screenShot.ReadPixels(r, 0, 0);
            screenShot.Apply();
            byte[] bytes = screenShot.EncodeToPNG();
            string path = "/sdcard/DCIM/Screenshots";
            if(!Directory.Exists(path))
                Directory.CreateDirectory(path);
            
            DateTime now = DateTime.Now;
            // The fields are not zero-padded. Day 5 at 14:03:09 gives ScreenShot51439.png.
            string imageName = string.Format("ScreenShot{0}{1}{2}{3}.png",now.Day,now.Hour,now.Minute,now.Second);
            string filename = path+"/"+imageName;

            File.WriteAllBytes(filename, bytes);

            // Asks native code to scan the folder after writing, then shows a toast. Language 0
            // picks the first text, and any other value picks English.
            PlatformAsync.CallNative("scanPath",path);

            PlatformAsync.CallNative("showToast",language==0?"保存成功":"Save Success");
        }
        else
        {
            PlatformAsync.CallNative("showToast",language==0?"保存失败":"Save Fail");
        }
    }

	/// <summary>
	/// Same crop as above, written to persistentDataPath and handed to native savePhoto. On
	/// refusal, a JSON alert with title, msg and btn is shown.
	/// </summary>
	void OnCheckPhotoPermissionResult(string param)
    {
        int language = SceneController.Get().language;
        JObject jo = JsonConvert.DeserializeObject<JObject>(param);
        bool granted = jo.Value<int>("code")==0;
        if(granted)
        {
            Camera c = Camera.main;
            Rect r = new Rect((0.1f * c.rect.width + c.rect.x) * Screen.width, (0.1f * c.rect.height + c.rect.y) * Screen.height,
                c.rect.width * 0.8f * Screen.width, c.rect.height * 0.8f * Screen.height);
            Texture2D screenShot = new Texture2D((int)r.width, (int)r.height, TextureFormat.RGB24, false);
            screenShot.ReadPixels(r, 0, 0);
            screenShot.Apply();
            byte[] bytes = screenShot.EncodeToPNG();
            string filename = Application.persistentDataPath + "/Screenshot.png";
            File.WriteAllBytes(filename, bytes);

            PlatformAsync.CallNative("savePhoto",filename);
        }
        else
        {
            Dictionary<string,string> param_1 = new Dictionary<string, string>();
            string title = language == 0 ? "保存照片" : "Save Photo";
            string msg = language == 0 ? "失败" : "Fail";
            string btn = language == 0 ? "确定" : "OK";
            param_1.Add("title",title);
            param_1.Add("msg",msg);
            param_1.Add("btn",btn);
            param_1.ToString();
            PlatformAsync.CallNative("showAlert",JsonConvert.SerializeObject(param_1));
        }
    }

	/// <summary>
	/// Shows a success or failure alert from the native save result code, where 0 means success.
	/// </summary>
	void OnSavePhotoResult(string param)
    {
        int language = SceneController.Get().language;
        JObject jo = JsonConvert.DeserializeObject<JObject>(param);
        bool ok = jo.Value<int>("code")==0;
        if(ok)
        {
            Dictionary<string,string> param_1 = new Dictionary<string, string>();
            string title = language == 0 ? "保存照片" : "Save Photo";
            string msg = language == 0 ? "成功" : "Success";
            string btn = language == 0 ? "确定" : "OK";
            param_1.Add("title",title);
            param_1.Add("msg",msg);
            param_1.Add("btn",btn);
            param_1.ToString();
            PlatformAsync.CallNative("showAlert",JsonConvert.SerializeObject(param_1));
        }
        else
        {
            Dictionary<string,string> param_1 = new Dictionary<string, string>();
            string title = language == 0 ? "保存照片" : "Save Photo";
            string msg = language == 0 ? "失败" : "Fail";
            string btn = language == 0 ? "确定" : "OK";
            param_1.Add("title",title);
            param_1.Add("msg",msg);
            param_1.Add("btn",btn);
            param_1.ToString();
            PlatformAsync.CallNative("showAlert",JsonConvert.SerializeObject(param_1));
        }
    }

    /// <summary>
    /// Waits 0.5 real seconds for the reverse fade, then hides the preview and unpauses.
    /// </summary>
    IEnumerator CloseScreenShotIEnum()
	{
		var curTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - curTime < 0.5f)
			yield return null;

		ScreenShotTa.gameObject.SetActive(false);
		m_StartScreenShot = false;
		Time.timeScale = 1;
	}

	public void ShareScreenshot()
	{
		// Locks all three preview buttons until Share unlocks them.
		if (!m_ShareScreenShot)
		{
			UI_shareScreenShot.GetComponent<TweenScale>().ResetToBeginning();
			UI_shareScreenShot.GetComponent<TweenScale>().PlayForward();
			m_ShareScreenShot = true;
			UI_saveScreenShot.enabled = false;
			UI_shareScreenShot.enabled = false;
			UI_cancelScreenShot.enabled = false;
			StartCoroutine(ShareScreenShotIEnum());
		}
	}

	IEnumerator ShareScreenShotIEnum()
	{
		yield return new WaitForEndOfFrame();

		Camera c = Camera.main;
		Rect r = new Rect((0.1f * c.rect.width + c.rect.x) * Screen.width, (0.1f * c.rect.height + c.rect.y) * Screen.height,
			c.rect.width * 0.8f * Screen.width, c.rect.height * 0.8f * Screen.height);
		Texture2D screenShot = new Texture2D((int)r.width, (int)r.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels(r, 0, 0);
		screenShot.Apply();
		byte[] bytes = screenShot.EncodeToPNG();
		var filename = Application.persistentDataPath + "/Screenshot.png";
		// An old file is deleted first. The loop then waits until the new file exists before
		// sharing it.
		if (File.Exists(filename))
			File.Delete(filename);
		File.WriteAllBytes(filename, bytes);
		while (!File.Exists(filename))
			yield return null;

		Share("", filename,"","");
	}

	public void Share(string shareText, string imagePath,string url, string subject = "")
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
		currentActivity.Call("startActivity", chooser);
		UI_saveScreenShot.enabled = true;
		UI_shareScreenShot.enabled = true;
		UI_cancelScreenShot.enabled = true;
		m_ShareScreenShot = false;
	}

}
