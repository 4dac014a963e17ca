/*
 * Debug menu that jumps to a chosen section: it hides itself, fades the scene out, stores the
 * section as save data, then loads the target scene.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class DebugPanel : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// title is three dash-separated integers: "2-5-3" stores SceneID 2 and SavePoint 5, then loads
    /// build index 3. int.Parse throws on any other form, and "Close" only hides the panel.
    /// </summary>
    public void SelecSection(string title)
    {
        gameObject.SetActive(false);

        if (title == "Close")
            return;

        Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneEnd, false, delegate()
        {
            string[] strV = title.Split(new char[] { '-' });
            int id1 = int.Parse(strV[0]);
            int id2 = int.Parse(strV[1]);
            int scene = int.Parse(strV[2]);

            // Disables the behaviour tree on the object named Behaviours and clears
            // SceneController before the load.
            GameObject Behaviours = GameObject.Find("Behaviours");
            if (Behaviours)
            {
                BehaviorTree bt = Behaviours.GetComponent<BehaviorTree>();
                if (bt)
                {
                    bt.DisableBehavior();
                }
            }

            SceneController.Get().Clear();

            PlayerPrefs.SetInt("SavePoint", id2);
            PlayerPrefs.SetInt("SceneID", id1);
            SceneController.Get().startGame = false;
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        }, false);
    }
}
