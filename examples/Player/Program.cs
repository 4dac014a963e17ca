// The program's start: does Unity's part for MainScene (the objects the scene holds, the scenes in the build, the frame
// loop) and presses what the player would press, then prints what the game did.
//   dotnet run --project examples/Player -- [newgame | continue | chapter N | language N | quit]
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main(string[] args)
    {
        Engine.scenesInBuild = new List<string> { "MainScene", "Scene_00", "Opening", "Scene_02", "ThankScene", "JumpToScene", "Scene_03", "Scene_04" };
        SceneManager.SetActiveScene("MainScene");
        MainUIController menu = MainScene.Build();
        Engine.Run(2f);
        Console.WriteLine("Language: " + Language() + ", music: " + (AudioController.IsPlaying("MainRhythm") ? "MainRhythm" : "none"));
        Console.WriteLine("Main page shown: " + menu.mainPage.activeSelf);

        string press = args.Length > 0 ? args[0] : "";
        int n = args.Length > 1 ? int.Parse(args[1]) : 0;
        switch (press)
        {
            case "newgame": MainScene.Click("NewGame"); break;
            case "continue": MainScene.Click("Continue"); break;
            case "chapter":
                MainScene.Click("Chapter");
                Engine.Run(1.5f);
                Console.WriteLine("Chapter page shown: " + menu.chapterPage.activeSelf + ", chapters listed: " + menu.chapterList.FindAll(c => c.activeSelf).Count);
                if (n > 0) MainScene.Click("Chapter" + n);
                break;
            case "language":
                MainScene.Click("Language");
                Engine.Run(1.5f);
                MainScene.Click("Language" + n);
                break;
            case "quit":
                Engine.PressKey(KeyCode.Escape);
                Engine.ReleaseKey(KeyCode.Escape);
                Engine.Step();
                MainScene.Click("ReturnDesktop");
                break;
        }
        Engine.Run(3f);
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + ", SceneID: " + PlayerPrefs.GetInt("SceneID") +
            ", SavePoint: " + PlayerPrefs.GetInt("SavePoint") + ", Language: " + Language());
    }

    static string Language()
    {
        return PlayerPrefs.HasKey("Language") ? PlayerPrefs.GetInt("Language").ToString() : "not chosen yet";
    }
}
