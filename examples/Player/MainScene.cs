// What MainScene holds, built as the scene would hold it (camera with SceneSplash, UI Root with the menu and its pages,
// LoadAsynObject, Instances), and a click on one of its buttons as a player gives it. Used by Program and by the tests.
using System.Collections.Generic;
using UnityEngine;

public static class MainScene
{
    /// <summary>
    /// Set by Build and used there as the parent of the UI camera, the black mask, the menu and the
    /// return-desktop panel. A second Build replaces it with a new root.
    /// </summary>
    static GameObject s_UIRoot;

    static T Add<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the new object's local position, rotation and scale at their
        // defaults under the parent, instead of keeping its world placement.
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    // a page fades with its TweenAlpha, a button scales with its TweenScale; tweens wait until played, as in the scene
    static T Tween<T>(GameObject go, float duration) where T : UITweener
    {
        T t = go.AddComponent<T>();
        t.duration = duration;
        t.enabled = false;
        return t;
    }

    // an NGUI button: a collider on the UI layer whose click calls what the inspector bound to it
    static GameObject Button(string name, Transform parent, Vector3 pos, UIEventListener.VoidDelegate onClick)
    {
        GameObject go = Child(name, parent);
        // Build limits the UI camera to this layer, and Click looks up the camera by this layer,
        // so both depend on the button being on it.
        go.layer = LayerMask.NameToLayer("UI");
        go.transform.localPosition = pos;
        // The box is 200 by 60 in local units. Main-page buttons sit 80 apart (100, 20, -60, -140,
        // -220), so their 60-high colliders do not overlap.
        go.AddComponent<BoxCollider>().size = new Vector3(200f, 60f, 1f);
        // Assignment replaces any delegate already on this object's listener rather than adding to
        // it.
        UIEventListener.Get(go).onClick = onClick;
        return go;
    }

    /// <summary>
    /// Moves the mouse to the screen point of the named object, as seen by the camera for its
    /// layer, then presses and releases the left button with a frame stepped after each, so press
    /// and release fall in separate frames. GameObject.Find only returns active objects, so a
    /// button on a hidden page counts as missing and only logs a warning.
    /// </summary>
    public static void Click(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) { Debug.LogWarning("No button " + name); return; }
        Camera ui = NGUITools.FindCameraForLayer(go.layer);
        Engine.SetMousePosition(ui.WorldToScreenPoint(go.transform.position));
        Engine.PressKey(KeyCode.Mouse0);
        Engine.Step();
        Engine.ReleaseKey(KeyCode.Mouse0);
        Engine.Step();
    }

    public static MainUIController Build()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        cam.AddComponent<Camera>();
        SceneSplash splash = cam.AddComponent<SceneSplash>();
        // The three start fields share one curve instance rising from 0 to 1, and the three end
        // fields share one falling from 1 to 0.
        splash._SceneStartCurve = splash._SceneStartCurve2 = splash._SceneStartCurve3 = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        splash._SceneEndCurve = splash._SceneEndCurve2 = splash._SceneEndCurve3 = AnimationCurve.Linear(0f, 1f, 1f, 0f);

        s_UIRoot = new GameObject("UI Root");
        s_UIRoot.layer = LayerMask.NameToLayer("UI");
        GameObject uiCam = Child("Camera", s_UIRoot.transform);
        uiCam.transform.localPosition = new Vector3(0f, 0f, -100f);
        Camera uc = uiCam.AddComponent<Camera>();
        uc.orthographic = true;
        // A size of 360 shows 720 units from y -360 to 360, which holds the local button heights
        // used below (from -300 up to 200).
        uc.orthographicSize = 360f;
        // Bit mask with only the UI layer set. UI is layer 5 in a default project, so the mask
        // would be 1 << 5 = 32 and the camera draws nothing else.
        uc.cullingMask = 1 << LayerMask.NameToLayer("UI");
        uiCam.AddComponent<UICamera>();
        splash.blackMask = Add<UISprite>("BlackMask", s_UIRoot.transform);

        new GameObject("Instances");
        new GameObject("Background");
        new GameObject("LoadAsynObject").AddComponent<LoadAsynObject>();

        GameObject menuGo = Child("Menu", s_UIRoot.transform);
        // Unity does not wake components on an inactive object, so the controller's startup
        // callbacks wait for the final SetActive(true), after every field below is assigned.
        menuGo.SetActive(false);
        MainUIController menu = menuGo.AddComponent<MainUIController>();
        menu.cameraTrans = cam.transform;
        menu.mainPage = Child("MainPage", menuGo.transform);
        menu.chapterPage = Child("ChapterPage", menuGo.transform);
        menu.languagePage = Child("LanguagePage", menuGo.transform);
        menu.cadpaPage = Child("CADPAPage", menuGo.transform);
        // All four pages get a panel and a 0.5 s fade; of these, only the main page stays active
        // afterwards.
        foreach (GameObject page in new[] { menu.mainPage, menu.chapterPage, menu.languagePage, menu.cadpaPage })
        {
            page.AddComponent<UIPanel>();
            Tween<TweenAlpha>(page, 0.5f);
        }
        menu.chapterPage.SetActive(false);
        menu.languagePage.SetActive(false);
        menu.cadpaPage.SetActive(false);

        // The controller stores the 0.2 s TweenScale of each button; the tween's gameObject is the
        // button itself.
        menu.newGame = Tween<TweenScale>(Button("NewGame", menu.mainPage.transform, new Vector3(0f, 100f, 0f), go => menu.NewGame()), 0.2f);
        menu.continueGame = Tween<TweenScale>(Button("Continue", menu.mainPage.transform, new Vector3(0f, 20f, 0f), go => menu.ContinueGame()), 0.2f);
        menu.chapterTs = Tween<TweenScale>(Button("Chapter", menu.mainPage.transform, new Vector3(0f, -60f, 0f), go => menu.Chapter()), 0.2f);
        menu.languageTs = Tween<TweenScale>(Button("Language", menu.mainPage.transform, new Vector3(0f, -140f, 0f), go => menu.Language()), 0.2f);
        menu.cadpaTs = Tween<TweenScale>(Button("CADPA", menu.mainPage.transform, new Vector3(0f, -220f, 0f), go => menu.ShowCADPA()), 0.2f);
        menu.basic = Child("Basic", menu.mainPage.transform);
        menu.detail = Child("Detail", menu.mainPage.transform);
        Tween<TweenAlpha>(menu.detail, 0.5f);
        Tween<TweenPosition>(menu.detail, 0.5f);
        // These are the colliders that Button added, reached through each stored tween's
        // gameObject.
        menu.chapter = menu.chapterTs.gameObject.GetComponent<BoxCollider>();
        menu.language = menu.languageTs.gameObject.GetComponent<BoxCollider>();

        menu.chapterList = new List<GameObject>();
        for (int i = 1; i <= 5; i++)
        {
            // For-loop variables are shared across iterations, so each lambda needs its own copy
            // to report its own chapter number.
            int chapter = i;
            // Declared before the lambda so the lambda can refer to it; it is read only on click,
            // after the assignment has run.
            GameObject entry = null;
            // Entries are named Chapter1 to Chapter5, all at the page origin, and start inactive,
            // which is what Program clicks as "Chapter" + n.
            entry = Button("Chapter" + i, menu.chapterPage.transform, Vector3.zero, go => menu.SelectChapter(chapter, entry.GetComponent<TweenScale>()));
            Tween<TweenScale>(entry, 0.2f);
            entry.AddComponent<UI_Chapter>().chapter = i;
            entry.SetActive(false);
            menu.chapterList.Add(entry);
        }
        for (int i = 0; i <= 8; i++)
        {
            GameObject entry = null;
            // Nine entries, Language0 to Language8, placed 50 apart downward from y 200: entry 8
            // sits at 200 - 50 * 8 = -200.
            entry = Button("Language" + i, menu.languagePage.transform, new Vector3(0f, 200f - 50f * i, 0f),
                go => menu.SelectLanguage(entry.GetComponent<TweenScale>(), entry.GetComponent<LanguageType>()));
            Tween<TweenScale>(entry, 0.2f);
            // The lambda above reads this LanguageType at click time, so it holds the entry's
            // index cast to LanguageController.Language.
            entry.AddComponent<LanguageType>().type = (LanguageController.Language)i;
        }
        // The panel hangs under UI Root outside the menu, fades over 0.3 s and is hidden once its
        // button has been added.
        menu.returnDesktop = Tween<TweenAlpha>(Child("ReturnDesktopPanel", s_UIRoot.transform), 0.3f);
        Button("ReturnDesktop", menu.returnDesktop.transform, new Vector3(0f, -300f, 0f), go => menu.ReturnDesktop());
        menu.returnDesktop.gameObject.SetActive(false);
        menuGo.SetActive(true);
        return menu;
    }
}
