/*
 * Tests start-up: config tables looked up by id and language, the language taken from the system
 * culture and PlayerPrefs, the SceneSplash fade, the JumpToScene loader, and the main menu's new
 * game, continue, chapter and quit flows. Tests set PlayerPrefs or the UI culture and build the
 * menu with MainScene.Build. They advance the engine, click buttons by name, then assert the
 * active scene and the saved keys.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    public StartTests() { World.Reset(); }

    [Fact]
    public void J01_ConfigTablesAreLoadedFromResources()
    {
        GameController gc = GameController.Get();
        // Language 5 gives the English rows and 1 the French ones. The same ids give the other
        // text as soon as language is switched.
        SceneController.Get().language = 5;
        Assert.Equal("Background/chapter1", gc.GetObjectFromResourceDic(413));
        Assert.Equal("Hello, DD!", gc.GetContentByID(10001));
        Assert.Equal(10f, gc.GetHintByID(1).duration);
        Assert.Equal("Effect/dust", gc.GetEffectByID(10001));
        Assert.Equal("Cleaning Robot", gc.GetRobotByID(401).name);
        Assert.Equal("Sweeps the streets", gc.GetRobotByID(401).usage);
        SceneController.Get().language = 1;
        Assert.Equal("Bonjour, DD !", gc.GetContentByID(10001));
        Assert.Equal("Robot nettoyeur", gc.GetRobotByID(401).name);
    }

    [Fact]
    public void J01_UnknownIdsGiveNull()
    {
        GameController gc = GameController.Get();
        // Id 999 is in none of the tables, so each getter gives null.
        Assert.Null(gc.GetObjectFromResourceDic(999));
        Assert.Null(gc.GetContentByID(999));
        Assert.Null(gc.GetHintByID(999));
        Assert.Null(gc.GetEffectByID(999));
        Assert.Null(gc.GetRobotByID(999));
    }

    [Fact]
    public void J02_LanguageComesFromTheSystemAndLocalizedTextFollowsIt()
    {
        CultureInfo before = CultureInfo.CurrentUICulture;
        try
        {
            // The UI culture is changed for this test and restored in finally, so later tests
            // start from the old culture. French maps to language 1, which is also written to the
            // Language key.
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Assert.Equal(1, SceneController.Get().language);
            Assert.Equal(1, PlayerPrefs.GetInt("Language"));

            GameObject go = World.Object("Title");
            // textID is set while the object is inactive, so the label gets its text when it is
            // enabled under language 1.
            go.SetActive(false);
            UILabel label = go.AddComponent<UILabel>();
            go.AddComponent<LocalizationText>().textID = 10001;
            go.SetActive(true);
            Assert.Equal("Bonjour, DD !", label.text);

            MainUIController menu = MainScene.Build();
            Engine.Step();
            GameObject english = menu.languagePage.transform.Find("Language5").gameObject;
            // Picking the Language5 entry stores 5. The label shows English only after its object
            // is disabled and enabled again.
            menu.SelectLanguage(english.GetComponent<TweenScale>(), english.GetComponent<LanguageType>());
            Assert.Equal(5, PlayerPrefs.GetInt("Language"));
            go.SetActive(false);
            go.SetActive(true);
            Assert.Equal("Hello, DD!", label.text);
        }
        finally
        {
            CultureInfo.CurrentUICulture = before;
        }
    }

    [Fact]
    public void J02_AnUnlistedSystemLanguageFallsBackToEnglish()
    {
        CultureInfo before = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("it-IT");
            // Italian is not one of the listed languages, so the language falls back to 5. The
            // test expects 5 even after 8 is stored in the Language key.
            Assert.Equal(5, SceneController.Get().language);
            PlayerPrefs.SetInt("Language", 8);
            Assert.Equal(5, SceneController.Get().language);
        }
        finally
        {
            CultureInfo.CurrentUICulture = before;
        }
    }

    static SceneSplash Splash()
    {
        Camera cam = World.MainCamera(Vector3.zero);
        SceneSplash splash = cam.gameObject.AddComponent<SceneSplash>();
        // With linear curves the test expects alpha near 0.5 halfway through the fade. The range
        // allows for step size.
        splash._SceneStartCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        splash._SceneEndCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);
        splash.blackMask = World.Object("BlackMask").AddComponent<UISprite>();
        return splash;
    }

    [Fact]
    public void J06_FadeFollowsItsCurveAndCallsBackOnce()
    {
        SceneSplash splash = Splash();
        int calls = 0;
        splash.StartSplash(SceneSplash.FadeMode.SceneStart, false, () => calls++);
        Engine.Run(0.5f);
        Assert.InRange(splash.blackMask.alpha, 0.45f, 0.55f);
        Assert.Equal(0, calls);
        // By 1.5 s the fade is over: the callback has run once, the mask is hidden and the
        // component is disabled. One more second adds no second call.
        Engine.Run(1f);
        Assert.Equal(1, calls);
        Assert.False(splash.blackMask.gameObject.activeSelf);
        Assert.False(splash.enabled);
        Engine.Run(1f);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void J06_FadeToBlackKeepsTheMaskUp()
    {
        SceneSplash splash = Splash();
        splash.StartSplash(SceneSplash.FadeMode.SceneEnd, false, null);
        // A scene-end fade leaves the mask fully opaque and still shown.
        Engine.Run(1.5f);
        Assert.Equal(1f, splash.blackMask.alpha);
        Assert.True(splash.blackMask.gameObject.activeSelf);
    }

    [Fact]
    public void J06_LoaderSceneLoadsTheSceneItWasGiven()
    {
        // The target name is set before JumpToScene is created, and the first step loads that
        // scene.
        SceneController.Get().jumpToSceneName = "Scene_03";
        World.Object("JumpToScene").AddComponent<JumpToScene>();
        Engine.Step();
        Assert.Equal("Scene_03", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J07_NewGameStartsScene00FromTheMenu()
    {
        // Old progress (scene 3, save point 5) is overwritten. A new game saves SceneID 1 and
        // SavePoint 0 and loads Scene_00 once the menu music is playing.
        PlayerPrefs.SetInt("SceneID", 3);
        PlayerPrefs.SetInt("SavePoint", 5);
        MainScene.Build();
        Engine.Run(1f);
        Assert.True(AudioController.IsPlaying("MainRhythm"));
        MainScene.Click("NewGame");
        Engine.Run(2f);
        Assert.Equal("Scene_00", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("SceneID"));
        Assert.Equal(0, PlayerPrefs.GetInt("SavePoint"));
    }

    [Theory]
    [InlineData(2, "Scene_02")]
    [InlineData(-1, "Scene_00")]
    [InlineData(5, "MainScene")]
    public void J07_ContinueLoadsTheSavedScene(int sceneID, string expected)
    {
        // MainScene is made active first, so a Continue that loads nothing shows as MainScene
        // staying active. Cases: SceneID 2 loads Scene_02; no stored SceneID (-1 skips the SetInt)
        // loads Scene_00; 5 leaves the menu in place.
        SceneManager.SetActiveScene("MainScene");
        if (sceneID >= 0) PlayerPrefs.SetInt("SceneID", sceneID);
        MainScene.Build();
        Engine.Run(1f);
        MainScene.Click("Continue");
        Engine.Run(2f);
        Assert.Equal(expected, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J07_ChapterPageListsTheUnlockedChapters()
    {
        // CompleteScene 2 unlocks two chapters, so only the first two of the five chapter entries
        // are active. Chapter2 then loads Scene_02.
        PlayerPrefs.SetInt("CompleteScene", 2);
        MainUIController menu = MainScene.Build();
        Engine.Run(1f);
        MainScene.Click("Chapter");
        Engine.Run(1.5f);
        Assert.True(menu.chapterPage.activeSelf);
        Assert.False(menu.mainPage.activeSelf);
        Assert.Equal(new[] { true, true, false, false, false }, menu.chapterList.ConvertAll(c => c.activeSelf).ToArray());
        MainScene.Click("Chapter2");
        Engine.Run(2f);
        Assert.Equal("Scene_02", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J07_EscapeShowsTheQuitPanel()
    {
        MainUIController menu = MainScene.Build();
        Engine.Step();
        Engine.PressKey(KeyCode.Escape);
        // Escape is pressed and released before the step that reads it. The quit panel then shows,
        // and its button requests quit.
        Engine.ReleaseKey(KeyCode.Escape);
        Engine.Step();
        Assert.True(menu.returnDesktop.gameObject.activeSelf);
        MainScene.Click("ReturnDesktop");
        Assert.True(Application.quitRequested);
    }
}
