/*
 * Runs a visible mm:ss countdown and resets the level when it runs out. Init starts the count, and
 * Update ticks it down each frame. Once the count drops below zero, Update hides the timer, stops
 * the scene's behaviour tree and all audio, and fades to the scene end with ShowRetry as the
 * callback. ReStart puts the moved objects, camera and interactive fields back, re-enables the
 * behaviour tree, and fades in with ReStart2, which calls Init again with 60 seconds. Complete
 * stops the count without any of the timeout effects.
 */
using UnityEngine;
using Spine;
using BehaviorDesigner.Runtime;

public class TimerController : MonoBehaviour
{
    public UILabel curTime;
    /// <summary>
    /// True only between Init and either the timeout or Complete; Update does nothing while it is
    /// false.
    /// </summary>
    private bool m_Start;
    /// <summary>
    /// Seconds left, counted down by frame time; it can end slightly below zero.
    /// </summary>
    private float m_Duration;
    /// <summary>
    /// Effect to remove on ReStart; -1 means there is none.
    /// </summary>
    public int resetEffectID;

    /// <summary>
    /// Sets the label at once so it does not show stale text, and activates the object because
    /// Update only runs while the object is active.
    /// </summary>
    public void Init(float duration)
    {
        m_Duration = duration;
        m_Start = true;
        curTime.text = ChangeTimeToString(m_Duration);
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (m_Start)
        {
            // The label is written before the decrement, so it shows the value from the start of
            // this frame.
            curTime.text = ChangeTimeToString(m_Duration);
            m_Duration -= Time.deltaTime;
            // The test is strictly below zero, so a frame that lands exactly on 0 still counts
            // down once more.
            if (m_Duration < 0)
            {
                m_Start = false;
                // Deactivating also stops further Update calls, so the timeout branch runs once
                // per Init.
                gameObject.SetActive(false);
                //显示爆炸;
                EffectMgr.Get().AddEffect(30005, Vector3.zero);
                // ShowRetry runs when the fade finishes, not here.
                Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneEnd, false, ShowRetry);
                GameObject.Find("SceneController").GetComponent<BehaviorTree>().enabled = false;
                AudioController.StopAll();
            }
        }
    }


    /// <summary>
    /// Fade callback after a timeout; the check skips the retry panel when the UIController has no
    /// retry object.
    /// </summary>
    void ShowRetry()
    {
        if (UIController.Instance.retry)
        {
            UIController.Instance.ShowRetry(true);
        }
    }

    /// <summary>
    /// Truncates to whole seconds and pads both parts to two digits: 75.8 gives 75, then min 1 and
    /// second 15, so "01:15"; 600 gives "10:00".
    /// </summary>
    string ChangeTimeToString(float time)
    {
        int secondInt = (int)time;
        int min = secondInt / 60;
        int second = secondInt % 60;
        string s = string.Empty;
        if (min < 10)
        {
            s += "0" + min;
        }
        else
        {
            s += min;
        }

        if (second < 10)
        {
            s += ":0" + second;
        }
        else
        {
            s += ":" + second;
        }
        return s;
    }

    /// <summary>
    /// Undoes the level state left at timeout. Each GameObject.Find path must exist in the scene,
    /// because a null result is dereferenced straight away.
    /// </summary>
    public void ReStart()
    {   
        GameObject sceneController = GameObject.Find("SceneController");
        // Re-enables the behaviour tree that Update disabled on timeout.
        sceneController.GetComponent<BehaviorTree>().enabled = true;

        ElevatorController.Instance.transform.position = new Vector3(132.5779f, 8.93f, 0.0f);
        ElevatorController.Instance.curFloor = 1;
        ElevatorController.Instance.StopAnimation();
        Transform panel = ElevatorController.Instance.transform.Find("buttonPanel");
        panel.localScale = new Vector3(0.9f, 0.9f, 1.0f);
        panel.gameObject.SetActive(false);
        ABI_Character03 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
        abi.transform.position = new Vector3(114.0f, 11.321f, -1.25f);
        abi.ani.Skeleton.FlipX = false;
        abi.transform.SetParent(GameObject.Find("Instances").transform);
        abi.needChangeCameraY = true;
        abi.canFollow = true;
        abi.dontChangeState = false;
        abi.holdTinyObject = false;

        DD_Character03 dd = SceneController.Get().GetCharacterByID(2) as DD_Character03;
        dd.transform.position = new Vector3(113.5f, 11.321f, -1.2f);
        dd.ani.Skeleton.FlipX = false;
        dd.transform.SetParent(GameObject.Find("Instances").transform);
        dd.canFollow = true;
        dd.dontChangeState = false;
        dd.holdTinyObject = false;

        // The object moved is the trigger's parent. It goes back under DynamicObjects, and its
        // BoneFollower is turned off so it stops tracking a skeleton bone and stays at the set
        // position.
        Transform ball = SceneController.Get().GetTriggerByID(28).transform.parent;
        ball.SetParent(GameObject.Find("Scene_03/DynamicObjects").transform);
        ball.position = new Vector3(171.9f, 14.01932f, -1.277f);
        BoneFollower bf4 = ball.GetComponent<BoneFollower>();
        if (bf4)
        {
            bf4.enabled = false;
        }

        Transform box = SceneController.Get().GetTriggerByID(29).transform.parent;
        box.SetParent(GameObject.Find("Scene_03/DynamicObjects").transform);
        box.position = new Vector3(111.0f, 11.5796f, -1.275f);
        BoneFollower bf5 = box.GetComponent<BoneFollower>();
        if (bf5)
        {
            bf5.enabled = false;
        }

        Transform superArmor = SceneController.Get().GetSkeletonAnimationByID(4).transform;
        superArmor.SetParent(GameObject.Find("Scene_03/DynamicObjects").transform);
        superArmor.position = new Vector3(116.0f, 11.32f, -1.271f);
        BoneFollower bf3 = superArmor.GetComponent<BoneFollower>();
        if (bf3)
        {
            bf3.enabled = false;
        }

        Transform ddBox = SceneController.Get().GetSkeletonAnimationByID(19).transform;
        ddBox.SetParent(GameObject.Find("Scene_03/DynamicObjects").transform);
        ddBox.position = new Vector3(118.549f, 12.6f, -0.908f);
        ddBox.rotation = Quaternion.identity;
        BoneFollower bf6 = ddBox.GetComponent<BoneFollower>();
        if (bf6)
        {
            bf6.enabled = false;
        }

        SceneController.Get().canChangeCharacter = true;
        SceneController.Get().curCharacter.canControl = true;
        // Whichever character is not current is told to follow the current one.
        if (SceneController.Get().curCharacter.ani.globalID == 1)
        {
            SceneController.Get().GetCharacterByID(2).follow.SetTarget(SceneController.Get().curCharacter.ani);
        }
        else
        {
            SceneController.Get().GetCharacterByID(1).follow.SetTarget(SceneController.Get().curCharacter.ani);
        }

        SceneController.Get().PlayAnimation(10, "close", false, true);
        SceneController.Get().PlayAnimation(12, "wrong", true, true);

        if (UIController.Instance.throwCtrl)
        {
            UIController.Instance.throwCtrl.ABIPickUp = false;
            UIController.Instance.throwCtrl.DDPickUp = false;
            UIController.Instance.throwCtrl.gameObject.SetActive(false);

        }
        // Resetting to -1 afterwards keeps a second ReStart from deleting the same ID again.
        if (resetEffectID != -1)
        {
            EffectMgr.Get().DeleteEffectByID(resetEffectID);
        }
        resetEffectID = -1;
        GameObject cameraPoint = GameObject.Find("DynamicObjects/Points/lab02Point");
        // The true argument includes inactive children, so the controller is found even when
        // disabled; the first one found is enabled.
        cameraPoint.GetComponentsInChildren<CameraPointController>(true)[0].enabled = true;
        Camera.main.GetComponent<CameraOffsetYZController>().Reset();
        CameraController mainCameraController = Camera.main.GetComponent<CameraController>();
        mainCameraController.damping = 0.8f;
        mainCameraController.followY = false;
        mainCameraController.fixX = false;
        mainCameraController.followCharacter = false;
        mainCameraController.transform.position = new Vector3(117.514f, 16.12f, -10.1f);
        mainCameraController.SetTarget(cameraPoint.transform);

        GameObject.Find("Scene_03/Triggers").transform.Find("CameraTrigger").gameObject.SetActive(true);

        GameObject.Find("Scene_03/Obstacles/lab02/LifterObstacle").GetComponent<BoxCollider>().enabled = false;
        GameObject.Find("Scene_03/Obstacles/lab02/DoorObstacle").SetActive(true);
        GameObject.Find("Scene_03/StaticObjects/Part1/lab02/LiftMask").GetComponent<SpriteRenderer>().enabled = true;
        SceneController.Get().SetTriggerByID(13, true);
        SceneController.Get().SetInteractiveFieldByID(203, true);
        SceneController.Get().SetInteractiveFieldByID(204, true);
        SceneController.Get().SetInteractiveFieldByID(205, true);
        SceneController.Get().SetInteractiveFieldByID(210, true);
        SceneController.Get().SetInteractiveFieldByID(214, false);
        SceneController.Get().SetInteractiveFieldByID(215, false);
        // Each of these fields is marked not taken and made interactive for both values of the
        // first argument.
        InteractiveFieldTest field = SceneController.Get().GetInteractiveFieldByID(203);
        field.hasTaken = false;
        field.SetCharacterCanInteractive(true, true);
        field.SetCharacterCanInteractive(false, true);
        field = SceneController.Get().GetInteractiveFieldByID(204);
        field.hasTaken = false;
        field.SetCharacterCanInteractive(true, true);
        field.SetCharacterCanInteractive(false, true);
        field = SceneController.Get().GetInteractiveFieldByID(205);
        field.hasTaken = false;
        field.SetCharacterCanInteractive(true, true);
        field.SetCharacterCanInteractive(false, true);
        SceneController.Get().GetInteractiveFieldByID(210).hasTaken = false;

        if (UIController.Instance.retry)
        {
            UIController.Instance.ShowRetry(false);
        }

        // The timer restarts only when this fade ends, through ReStart2.
        Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneStart2, false, ReStart2);

        AudioController.PlayMusic("Boom");
        AudioController.Play("common_alarm_long", SceneController.Get().GetSkeletonAnimationByID(27).transform.position);
        AudioController.Play("machine_electricspark", new Vector3(124f,12.9f,-1.0f));
    }

    void ReStart2()
    {
        // 60 seconds shows as "01:00".
        Init(60.0f);
    }

    /// <summary>
    /// Stops the count and hides the timer without the effects, fade or retry of a timeout.
    /// </summary>
    public void Complete()
    {
        m_Start = false;
        gameObject.SetActive(false);
    }
}
