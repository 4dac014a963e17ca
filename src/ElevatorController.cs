/*
 * Drives an elevator through legacy Animation clips named "ElevatorAnimation" plus an id, keeping
 * Spine skeletons 13 to 16 in step with up or down loops. The End methods stop those skeletons,
 * re-enable interactive fields, record curFloor and disable the door collider again.
 * EndAnimation34 is the stuck case. It plays a crash effect, may lock character switching, and
 * puts character 1 into a stuck animation with random dialogue. EventAnimation5 stops the timer
 * and fades out, passing CompleteTask3, which saves progress and tears down the first part of the
 * scene.
 */
using UnityEngine;
using System.Collections;
public class ElevatorController : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, so it stays null until some instance has started, and it holds the last
    /// instance that did.
    /// </summary>
    public static ElevatorController Instance;
    public BoxCollider door;
    /// <summary>
    /// Starts at 1. EndAnimation1 sets 2, EndAnimation2 sets 1 and EndAnimation34 sets 3.
    /// </summary>
    public int curFloor;
    public bool direction;
    Animation m_Ani;
    void Start() {
        curFloor = 1;
        m_Ani = GetComponent<Animation>();
        Instance = this;
    }
    /// <summary>
    /// The id must match a clip suffix. Ids 3 to 5 share the skeleton states of id 1, and any other
    /// id plays only the clip.
    /// </summary>
    public void PlayAnimation(int id) {
        m_Ani.Play("ElevatorAnimation" + id);
        // Enabled while moving; every End method disables it again.
        door.enabled = true;
        switch(id) {
            case 1:
                SceneController.Get().PlayAnimation(13, "2");
                SceneController.Get().PlayAnimation(14, "1");
                SceneController.Get().PlayAnimation(15, "up", true);
                SceneController.Get().PlayAnimation(16, "up", true);
                break;
            case 2:
                SceneController.Get().PlayAnimation(13, "1");
                SceneController.Get().PlayAnimation(14, "2");
                SceneController.Get().PlayAnimation(15, "down", true);
                SceneController.Get().PlayAnimation(16, "down", true);
                break;
            case 3:
            case 4:
            case 5:
                SceneController.Get().PlayAnimation(13, "2");
                SceneController.Get().PlayAnimation(14, "1");
                SceneController.Get().PlayAnimation(15, "up", true);
                SceneController.Get().PlayAnimation(16, "up", true);
                break;
        }
    }
    public void StopAnimation() {
        m_Ani.Stop();
    }
    public void EndAnimation1() {
        SceneController.Get().PlayAnimation(12, "1");
        SceneController.Get().PlayAnimation(13, "1");
        SceneController.Get().PlayAnimation(15, "stop up");
        SceneController.Get().PlayAnimation(16, "stop");
        // Fields 214 and 215 come back at each normal arrival but are not touched in the stuck
        // case.
        SceneController.Get().SetInteractiveFieldByID(214, true);
        SceneController.Get().SetInteractiveFieldByID(215, true);
        curFloor = 2;
        door.enabled = false;
    }
    public void EndAnimation2() {
        SceneController.Get().PlayAnimation(14, "1");
        SceneController.Get().PlayAnimation(15, "stop down");
        SceneController.Get().PlayAnimation(16, "stop2");
        SceneController.Get().SetInteractiveFieldByID(214, true);
        SceneController.Get().SetInteractiveFieldByID(215, true);
        curFloor = 1;
        door.enabled = false;
    }
    public void EndAnimation34() {
        SceneController.Get().PlayAnimation(13, "1");
        SceneController.Get().PlayAnimation(15, "stop up");
        SceneController.Get().PlayAnimation(16, "stop");
        SceneController.Get().PlayAnimation(47, "clash3");
        EffectMgr.Get().AddEffect(30009, Vector3.zero);
        AudioController.Play("elevator_block", transform.position);
        curFloor = 3;
        door.enabled = false;
        // Character switching is locked unless trigger 40 has object 2 connected.
        if(!SceneController.Get().GetTriggerByID(40).GetConnetObjectByID(2))
            SceneController.Get().canChangeCharacter = false;
        ABI_Character03 tempABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
        tempABI.dontChangeState = true;
        // A special stuck pose is used only when character 1 is carrying the item from trigger 69.
        if(tempABI.holdTinyObject && tempABI.pickUpItemTriggerID == 69)
            SceneController.Get().PlayAnimation(1, "ABI_elevatorstuck2");
        else
            SceneController.Get().PlayAnimation(1, "ABI_elevatorstuck");
        // The int overload of Random.Range excludes its upper bound, so this yields 0 or 1 and
        // each line has an even chance.
        if(Random.Range(0, 2) == 0)
            DialogueMgr.Get().AddDialogue(1, 30064, false);
        else
            DialogueMgr.Get().AddDialogue(1, 30065, false);
        AudioController.Play("ABI_talk", SceneController.Get().GetCharacterByID(1).transform.position);
    }
    public void EventAnimation5() {
        // The timer is completed before the fade starts, and CompleteTask3 is passed to
        // StartSplash as its callback.
        GameObject.Find("UI Root/UI/Timer").GetComponent<TimerController>().Complete();
        Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneEnd2, false, CompleteTask3);
    }
    public void DisablePanel() {
        // Uses the string overload, then waits 0.1 seconds before hiding the child "buttonPanel".
        StartCoroutine("DisablePanel1");
    }
    IEnumerator DisablePanel1() {
        yield return new WaitForSeconds(0.1f);
        transform.Find("buttonPanel").gameObject.SetActive(false);
    }
    /// <summary>
    /// Marks task 6, saves point 7, moves both characters under "Instances" and hides them, resets
    /// the camera, destroys objects of the finished area and the throw UI, and swaps the audio to
    /// new music.
    /// </summary>
    void CompleteTask3() {
        SceneController.Get().SetTaskComplete(6);
        SceneController.Get().startGame = true;
        GameObject.Find("Scene_03/Lights").transform.Find("labout").gameObject.SetActive(true);
        GameObject.Find("Scene_03/Lights/lab02").SetActive(false);
        PlayerPrefs.SetInt("SavePoint", 7);
        // Saved right away, so the save point is written even if the game stops before the next
        // automatic save.
        PlayerPrefs.Save();
        SceneController.Get().canChangeCharacter = true;
        ABI_Character03 tempABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
        tempABI.transform.SetParent(GameObject.Find("Instances").transform);
        // Both characters share x and y, with z values of 4.05 and 4.1, so they do not sit at the
        // same depth.
        tempABI.transform.position = new Vector3(357.2f, -2.7f, 4.05f);
        tempABI.canFollow = true;
        (tempABI.follow as Scene03FollowObject).judgeHeight = false;
        tempABI.holdTinyObject = false;
        tempABI.ani.Skeleton.FlipX = false;
        SceneController.Get().StopAnimation(1);
        tempABI.gameObject.SetActive(false);
        DD_Character03 tempDD = SceneController.Get().GetCharacterByID(2) as DD_Character03;
        tempDD.transform.SetParent(GameObject.Find("Instances").transform);
        tempDD.transform.position = new Vector3(357.2f, -2.7f, 4.1f);
        tempDD.canFollow = true;
        (tempDD.follow as Scene03FollowObject).judgeHeight = false;
        tempDD.holdTinyObject = false;
        tempDD.ani.Skeleton.FlipX = false;
        SceneController.Get().StopAnimation(2);
        tempDD.gameObject.SetActive(false);
        tempDD.enableTinyObject = false;
        CameraController tempCam = Camera.main.GetComponent<CameraController>();
        tempCam.damping = 0.8f;
        tempCam.fixX = false;
        tempCam.followY = false;
        Transform tempTran = SceneController.Get().GetTriggerByID(28).transform.parent;
        Destroy(tempTran.gameObject);
        tempTran = SceneController.Get().GetTriggerByID(29).transform.parent;
        Destroy(tempTran.gameObject);
        tempTran = SceneController.Get().GetSkeletonAnimationByID(4).transform;
        Destroy(tempTran.gameObject);
        tempTran = SceneController.Get().GetSkeletonAnimationByID(19).transform;
        Destroy(tempTran.gameObject);
        EffectMgr.Get().DeleteEffectAll();
        GameObject tempObject = GameObject.Find("Scene_03/StaticObjects/Part1");
        // Find returns null when the path is absent, so each destroy is guarded.
        if(tempObject)
            Destroy(tempObject);
        tempObject = GameObject.Find("Scene_03/DynamicObjects/Part2");
        if(tempObject)
            Destroy(tempObject);
        Resources.UnloadUnusedAssets();
        if(UIController.Instance.throwCtrl) {
            UIController.Instance.throwCtrl.ABIPickUp = false;
            UIController.Instance.throwCtrl.DDPickUp = false;
            UIController.Instance.throwCtrl.gameObject.SetActive(false);
        }
        AudioController.StopAll();
        AudioController.StopAmbienceSound();
        DialogueMgr.Get().SetCurDialogueComlete();
        AudioController.PlayMusic("FixJamieOutside");
    }
}
